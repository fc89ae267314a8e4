/*
 * Loads translated strings from XML files and serves them by resource id and language. Initialise
 * builds the singleton, whose constructor reads every .xml file in the application's Resources/xml
 * folder. Each file's name picks its language, and each FHResource element with an Id attribute
 * adds one text. Localise looks up an id, falls back to the default language, fills placeholders
 * and returns the id itself when nothing is found.
 */
using ElmeBex.Datas;
using ElmeBex.Quality;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ElmeBex.Globalisation
{
    public class FHLocalisation
    {
        private class FHLocalisedResource
        {
            public Dictionary<FHLangageCode, string> mValues;
            public FHLocalisedResource()
            {
                mValues = new Dictionary<FHLangageCode, string>();
            }
        }

        #region Application settings

        /// <summary>
        /// Maps each resource id to its per-language texts; one id can gather entries from several
        /// files, one per language.
        /// </summary>
        private Dictionary<string, FHLocalisedResource> mResources;

        #endregion Application settings

        #region Syngleton
        private static FHLocalisation sSyngloton;

        /// <summary>
        /// Returns null until Initialise has run; calling Initialise again replaces the instance
        /// and discards all loaded text.
        /// </summary>
        public static FHLocalisation Get() { return sSyngloton; }

        public static void Initialise(string inApplicationFolder)
        {
            sSyngloton = new FHLocalisation(inApplicationFolder);
        }
        #endregion Syngleton

        #region API

        public string Localise(string inResourceId, params string[] inObjects)
        {
            return Localise(inResourceId, FHLang.sCurrentLangageCode, inObjects);
        }

        /// <summary>
        /// If a resource has French text only and inLangageCode is kEnglish, the French text is
        /// used. Placeholders such as {0} take inObjects in order; an index past their count makes
        /// string.Format throw FormatException, which is not caught here.
        /// </summary>
        public string Localise(string inResourceId, FHLangageCode inLangageCode, params string[] inObjects)
        {
            if (mResources.ContainsKey(inResourceId))
            {
                if (!mResources[inResourceId].mValues.ContainsKey(inLangageCode))
                {
                    inLangageCode = FHLang.sDefaultLangageCode;
                }

                if (mResources[inResourceId].mValues.ContainsKey(inLangageCode))
                    return string.Format(mResources[inResourceId].mValues[inLangageCode], inObjects); ;
            }

            // Reached for an unknown id, or when neither the requested language nor the default
            // one has text; if the fallback was taken, the logged code is the default one.
            FHLog.LogWarning("FHLocalisation.Localise : Cannot find specified resource",
                new FHParameter("resource id", inResourceId), new FHParameter("langage code", Enum.GetName(typeof(FHLangageCode), inLangageCode)));

            return inResourceId;
        }

        #endregion API

        #region Internals
        private FHLocalisation(string inApplicationFolder)
        {
            mResources = new Dictionary<string, FHLocalisedResource>();

            string lResourcesFolder = Path.Combine(inApplicationFolder, "Resources");
            lResourcesFolder = Path.Combine(lResourcesFolder, "xml");

            if (Directory.Exists(lResourcesFolder))
            {
                var lFiles = Directory.EnumerateFiles(lResourcesFolder, "*.xml");

                foreach (var fi in lFiles)
                {
                    string lFilePath = Path.Combine(lResourcesFolder, fi);
                    if (File.Exists(lFilePath))
                    {
                        ParseXmlFile(lFilePath);
                    }
                }
            }
        }

        public void ParseXmlFile(string inXmlFilePath)
        {
            try
            {
                // The file name without its extension is the language code, so fra.xml loads
                // French; a name that is not a known code falls back to the default language.
                FHLangageCode lLangCode = FHLang.Char3ToLanguageCode(Path.GetFileNameWithoutExtension(inXmlFilePath));

                FHLog.LogMessage("Parse xml lang file", new FHParameter("FilePath", inXmlFilePath), new FHParameter("LangageCode", lLangCode.ToString()));

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver set, Load does not fetch any external DTD or entity that the
                // file refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(inXmlFilePath);
                foreach (XmlNode iNode in xmlDoc.GetElementsByTagName("FHResource"))
                {
                    string lResourceName = "";
                    foreach (XmlAttribute iAttr in iNode.Attributes)
                    {
                        if (iAttr.Name == "Id")
                        {
                            lResourceName = iAttr.InnerText;
                            break;
                        }
                    }

                    if (!string.IsNullOrEmpty(lResourceName))
                    {

                        if (mResources.ContainsKey(lResourceName))
                        {
                            // Dictionary.Add throws on a second text for the same id and language,
                            // for example when an id is repeated in one file. The catch below logs
                            // the exception and the rest of that file is skipped, while entries
                            // read earlier are kept.
                            mResources[lResourceName].mValues.Add(lLangCode, iNode.InnerText);
                        }
                        else
                        {
                            FHLocalisedResource lResource = new FHLocalisedResource();
                            lResource.mValues.Add(lLangCode, iNode.InnerText);
                            mResources.Add(lResourceName, lResource);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FHLog.LogException(e);
            }

        }
        #endregion Internals
    }
}
