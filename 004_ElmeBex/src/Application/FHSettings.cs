/*
 * Keeps application settings in memory as a string-to-string map and stores them in an XML file
 * under a Config folder in the application data folder, with the file named after the application
 * variant. Initialise must run first, because it builds the file path and loads any existing file;
 * Terminate writes the map back through Save. The typed FindOrCreate methods parse a stored entry,
 * or store the given default when the key is absent, so that the default appears in the next saved
 * file. Every value is held as the text its ToString gives, and each save rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows;
using ElmeBex.Maths;
using ElmeBex.IO;
using static ElmeBex.Application.FHApplication;

namespace ElmeBex.Application
{
    public class FHSettings
    {
        #region "PUBLIC VARIABLES"
        /// <summary>
        /// Stays null until Initialise sets it, and Save writes to this path.
        /// </summary>
        public string ApplicationCurrentConfigFilePath;
        public string ApplicationCurrentConfigFileName;
        #endregion

        #region "PRIVATE VARIABLES"
        /// <summary>
        /// Uses the default comparer, so names are case-sensitive, for example "Width" and "width"
        /// are two settings.
        /// </summary>
        private Dictionary<string, string> mSettings;

        /// <summary>
        /// Saving always writes these lowercase names, while loading lower-cases the names it reads
        /// before comparing, so a file with &lt;Settings&gt; or &lt;Setting Key=...&gt; still
        /// loads.
        /// </summary>
        const string _xmlSettingsListNodeName = "settings";
        const string _xmlSettingNodeName = "setting";
        const string _xmlSettingKeyAttributeName = "key";
        const string _xmlSettingValueAttributeName = "value";
        #endregion

        #region "CONSTRUCTORS"
        public FHSettings()
        {
            mSettings = new Dictionary<string, string>();
        }
        #endregion

        #region "PUBLIC FUNCTIONS"
        /// <summary>
        /// For variant name "Demo" the file is &lt;app data&gt;/Config/Demo.xml, and both folders
        /// are created if needed. Entries read from the file overwrite any entries with the same
        /// name already in the map; a missing file leaves the map unchanged.
        /// </summary>
        public void Initialise(FHApplicationSettings inAppSettings)
        {
            string appDataFolderPath = FHPath.ApplicationDataFolderPath();
            FHPath.CreateDirectoryIfNotExists(appDataFolderPath);
            string configFolderPath = System.IO.Path.Combine(appDataFolderPath, "Config");
            FHPath.CreateDirectoryIfNotExists(configFolderPath);
            ApplicationCurrentConfigFileName = inAppSettings.ApplicationVariantName + ".xml";
            ApplicationCurrentConfigFilePath = System.IO.Path.Combine(configFolderPath, ApplicationCurrentConfigFileName);
            if (File.Exists(ApplicationCurrentConfigFilePath))
            {
                // A malformed file makes XmlDocument.Load throw, and nothing here catches it, so
                // the exception leaves Initialise.
                ParseXmlFile(ApplicationCurrentConfigFilePath);
            }
        }

        public void Terminate()
        {
            // The bool result of Save is dropped, so a failed write is not reported to the caller.
            Save();
        }


        public int GetNbrSettings()
        {
            return mSettings.Count;
        }

        public List<string> GetAllSettingNames()
        {
            // Returns a new list, so changing it does not change the stored settings.
            return mSettings.Keys.ToList();
        }

        public List<string> GetAllSettingValues()
        {
            return mSettings.Values.ToList();
        }

        public void RemoveSetting(string inSettingName)
        {
            // An absent name does nothing, while a null name makes the dictionary throw.
            if (mSettings.ContainsKey(inSettingName))
            {
                mSettings.Remove(inSettingName);
            }
        }

        /// <summary>
        /// The stored text is returned as it is, with no parsing.
        /// </summary>
        public string FindOrCreateSettingString(string inSettingName, string defaultValue = "")
        {
            if (mSettings.ContainsKey(inSettingName))
            {
                return mSettings[inSettingName];
            }
            else
            {
                SetSetting<string>(inSettingName, defaultValue);
                return defaultValue;
            }
        }
        public bool FindOrCreateSettingBool(string inSettingName, bool defaultValue = false)
        {
            bool value = defaultValue;
            if (mSettings.ContainsKey(inSettingName))
            {
                // If the stored text does not parse, defaultValue is returned and the stored text is
                // left unchanged.
                return bool.TryParse(mSettings[inSettingName], out value) ? value : defaultValue;
            }
            else
            {
                // Stored as "True" or "False", which bool.TryParse reads back on later calls.
                SetSetting<bool>(inSettingName, defaultValue);
                return value;
            }
        }
        public int FindOrCreateSettingInt(string inSettingName, int defaultValue = -1)
        {
            int value = defaultValue;
            if (mSettings.ContainsKey(inSettingName))
            {
                // If the stored text does not parse, defaultValue is returned; for example "abc"
                // returns -1 when the default is -1.
                return int.TryParse(mSettings[inSettingName], out value) ? value : defaultValue;
            }
            else
            {
                // Stored as the default's text, for example -1 becomes "-1".
                SetSetting<int>(inSettingName, defaultValue);
                return value;
            }

        }
        public double FindOrCreateSettingDouble(string inSettingName, double defaultValue = -1)
        {
            double value = defaultValue;
            if (mSettings.ContainsKey(inSettingName))
            {
                // FHDouble.FromString reports success through its return value; when it fails,
                // defaultValue is returned and the stored text stays unchanged.
                return FHDouble.FromString(mSettings[inSettingName], out value) ? value : defaultValue;
            }
            else
            {
                // double.ToString follows the current culture, so under a French culture 0.5 is
                // stored as "0,5".
                SetSetting<double>(inSettingName, defaultValue);
                return value;
            }
        }

        /// <summary>
        /// Adds the entry or overwrites an existing one. For a reference type, a null inValue
        /// throws at ToString.
        /// </summary>
        public void SetSetting<T>(string inSettingName, T inValue)
        {
            mSettings[inSettingName] = inValue.ToString();
        }

        /// <summary>
        /// Builds a new document with a &lt;settings&gt; root holding one &lt;setting key=".."
        /// value=".."/&gt; per entry. Any exception, for example from a null path before
        /// Initialise, makes it return false instead of propagating.
        /// </summary>
        internal bool Save()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode settingListNode = xmlDoc.CreateElement(_xmlSettingsListNodeName);
                xmlDoc.AppendChild(settingListNode);
                // The Keys and Values of an unchanged dictionary enumerate in the same order, so
                // index i pairs each key with its own value.
                for (int i = 0; i < mSettings.Keys.Count; i++)
                {
                    XmlNode settingNode = xmlDoc.CreateElement(_xmlSettingNodeName);
                    XmlAttribute attribute;
                    attribute = xmlDoc.CreateAttribute(_xmlSettingKeyAttributeName);
                    attribute.InnerText = mSettings.Keys.ElementAt(i);
                    settingNode.Attributes.Append(attribute);
                    attribute = xmlDoc.CreateAttribute(_xmlSettingValueAttributeName);
                    attribute.InnerText = mSettings.Values.ElementAt(i);
                    settingNode.Attributes.Append(attribute);
                    settingListNode.AppendChild(settingNode);
                }
                if (File.Exists(ApplicationCurrentConfigFilePath))
                {
                    File.Delete(ApplicationCurrentConfigFilePath);
                }
                xmlDoc.Save(ApplicationCurrentConfigFilePath);
            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Only top-level elements named settings, in any letter case, are read, so the XML
        /// declaration and other nodes are skipped.
        /// </summary>
        public void ParseXmlFile(string inFilePath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(inFilePath);
            if (xmlDoc.ChildNodes != null)
            {
                foreach (XmlNode configNode in xmlDoc.ChildNodes)
                {
                    if (configNode.Name.ToLower() == _xmlSettingsListNodeName)
                    {
                        ParseXmlSettings(configNode);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false if any setting element was rejected, but it still reads all of them.
        /// </summary>
        private bool ParseXmlSettings(XmlNode inConfigList)
        {
            bool result = true;
            foreach (XmlNode configNode in inConfigList.ChildNodes)
            {
                if (configNode.Name.ToLower() == _xmlSettingNodeName)
                {
                    // The call sits on its own line so that short-circuiting in the && below never
                    // skips parsing the later settings.
                    bool configResult = ParseXmlSetting(configNode);
                    result = result && configResult;
                }
            }
            return result;
        }

        private bool ParseXmlSetting(XmlNode inConfig)
        {
            bool result = true;

            // key starts empty and value starts null, so the check below can tell a missing value
            // attribute from an empty one.
            string key = "";
            string value = null;
            foreach (XmlAttribute attribute in inConfig.Attributes)
            {
                if (attribute.Name.ToLower() == _xmlSettingKeyAttributeName)
                {
                    key = attribute.InnerText;
                }
                if (attribute.Name.ToLower() == _xmlSettingValueAttributeName)
                {
                    value = attribute.InnerText;
                }
            }

            // A setting needs a key and a value attribute; an empty value is kept, so a string
            // setting saved as "" is restored as "".
            if (!string.IsNullOrEmpty(key) && value != null)
            {
                mSettings[key] = value;
            }
            else
            {
                result = false;
            }
            return result;
        }
        #endregion
    }

}
