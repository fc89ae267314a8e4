/*
 * Turns the search-filter section of each paroi XML file into parameter groups for the
 * configurator. GetParametersGroup maps a paroi id to its XML file, loads it, and passes each
 * SearchGroup element under SearchGroups to BRIVAVIAParameterGroup.FromXml. That method reads the
 * group's name and alignment, builds a parameter from each SearchProperty through
 * BRIVAVIAParameter.FromXml, and picks icons by group name. BRIVAVIAParameter.FromXml reads the
 * common fields, then uses the Type value to choose a subclass: range and tree-view parameters
 * read extra data from a child element named after the type, while the two check-box kinds carry
 * none. BRIVAVIAConfiguration itself holds no loaded data and is reached through a lazily created
 * singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ElmeBex.IO;
using ElmeBex.Maths;
using System.IO;

namespace BRIVAVIA
{
    /******************************************************************************/
    /// <summary>
    /// Manage application configuration, load it from xml file
    /// </summary>
    public class BRIVAVIAConfiguration
    {
        /******************************************************************************/
        public class BRIVAVIAParameter
        {
            /// <summary>
            /// Base of every search parameter; FromXml only ever returns one of the four subclasses
            /// or null, never a plain BRIVAVIAParameter.
            /// </summary>
            public string Id { get; set; }
            public string Name { get; set; }
            public bool IsExclusive { get; set; }
            public string UnitString { get; set; }
            public string Description { get; set; }
            public int Precision { get; set; }

            public BRIVAVIAParameter()
            {
                // initialise -1 pour que rien ne soit indiqué a revit
                Precision = -1;
            }

            public static BRIVAVIAParameter FromXml(XmlNode inXmlParameterNode)
            {

                // Every field starts empty, so a missing attribute or element falls back to an
                // empty string or false.
                string strId = "";
                string strType = "";
                string strName = "";
                string strUnit = "";
                string strPrecision = "";
                string strDescription = "";
                bool isExclusive = false;

                // Id and IsExclusive are attributes of the SearchProperty node; IsExclusive is
                // true only for the exact text "true".
                foreach (XmlAttribute att in inXmlParameterNode.Attributes)
                {
                    if (att.Name == "Id")
                        strId = att.InnerText;
                    else if (att.Name == "IsExclusive")
                        isExclusive = att.InnerText == "true";
                }

                // The other fields are child elements; if an element appears twice, the later one
                // wins.
                foreach (XmlNode node in inXmlParameterNode.ChildNodes)
                {
                    if (node.Name == "Type")
                        strType = node.InnerText;
                    else if (node.Name == "Name")
                        strName = node.InnerText;
                    else if (node.Name == "Unit")
                        strUnit = node.InnerText;
                    else if (node.Name == "Precision")
                        strPrecision = node.InnerText;
                    else if (node.Name == "Description")
                        strDescription = node.InnerText;
                }

                // A node without a Type or an Id yields null, and the group then skips it.
                if (!string.IsNullOrEmpty(strType) && !string.IsNullOrEmpty(strId))
                {
                    BRIVAVIAParameter param = null;

                    XmlNode childNode = null;

                    // Looks for the first child element whose name equals the Type value; for
                    // example, Type "Range" selects the Range child that holds the range settings.
                    foreach (XmlNode node in inXmlParameterNode.ChildNodes)
                    {
                        if (node.Name == strType)
                        {
                            childNode = node;
                            break;
                        }
                    }

                    // Range and CheckBoxTreeView give null when that child is missing, CheckBoxCB
                    // and CheckBoxList need no child, and any other Type value also gives null.
                    if (strType == "Range" && childNode != null)
                    {
                        param = BRIVAVIARangeParameter.FromXmlRangeNode(childNode);
                    }
                    else if (strType == "CheckBoxCB")
                    {
                        param = new BRIVAVIACheckBoxCBParameter();
                    }
                    else if (strType == "CheckBoxList")
                    {
                        param = new BRIVAVIACheckBoxListParameter();
                    }
                    else if (strType == "CheckBoxTreeView" && childNode != null)
                    {
                        param = BRIVAVIACheckBoxTreeViewParameter.FromXmlRangeNode(childNode);
                    }

                    if (param != null)
                    {
                        // The common fields come only from these assignments; the type-specific
                        // builders set just their own fields.
                        param.Id = strId;
                        param.Name = strName;
                        param.IsExclusive = isExclusive;

                        param.UnitString = strUnit;
                        param.Description = strDescription;

                        // Precision changes only when the text parses as an int: "2" gives 2,
                        // while "" or "2.5" leave the -1 set by the base constructor.
                        int precision = 0;
                        if(int.TryParse(strPrecision, out precision))
                        {
                            param.Precision = precision;
                        }
                    }

                    // Can still be null here when the Type is unknown or the child element it
                    // needs is missing.
                    return param;
                }


                return null;
            }
        }

        /******************************************************************************/
        public class BRIVAVIACheckBoxCBParameter : BRIVAVIAParameter
        {
            public BRIVAVIACheckBoxCBParameter() : base() { }
        }

        /******************************************************************************/
        public class BRIVAVIACheckBoxListParameter : BRIVAVIAParameter
        {
            public BRIVAVIACheckBoxListParameter() : base() { }
        }

        /******************************************************************************/
        public class BRIVAVIACheckBoxTreeViewParameter : BRIVAVIAParameter
        {
            /// <summary>
            /// The public constructor starts both lists empty. FromXmlRangeNode uses the private
            /// constructor with filled lists instead, which still runs the base constructor
            /// implicitly, so Precision starts at -1.
            /// </summary>
            public BRIVAVIACheckBoxTreeViewParameter() : base()
            {
                TopLevelItems = new List<string>();
                TopLevelItemsVisibleNames = new List<string>();
            }

            private BRIVAVIACheckBoxTreeViewParameter(List<string> names, List<string> visibleNames)
            {
                TopLevelItems = names;
                TopLevelItemsVisibleNames = visibleNames;
            }

            /// <summary>
            /// The two lists are parallel: index i of each describes the same Level element.
            /// </summary>
            public List<string> TopLevelItems;
            public List<string> TopLevelItemsVisibleNames;

            public static BRIVAVIACheckBoxTreeViewParameter FromXmlRangeNode(XmlNode inXmlRangeNode)
            {
                List<string> names = new List<string>();
                List<string> visibleNames = new List<string>();

                foreach (XmlNode node in inXmlRangeNode) // Freq, HasFixedValues, TopLevels
                {
                    if (node.Name == "TopLevels")
                    {
                        foreach (XmlNode level in node.ChildNodes) // Level
                        {
                            if (level.Name == "Level")
                            {
                                // A Level without a Name or VisibleName still adds an entry, using
                                // "" for the missing value, which keeps both lists the same
                                // length.
                                string name = "";
                                string vName = "";

                                foreach (XmlAttribute att in level.Attributes)
                                {
                                    if (att.Name == "Name")
                                        name = att.InnerText;
                                    else if (att.Name == "VisibleName")
                                        vName = att.InnerText;
                                }

                                names.Add(name);
                                visibleNames.Add(vName);
                            }
                        }
                    }
                }

                // Levels keep their document order; child elements other than TopLevels are
                // ignored here.
                return new BRIVAVIACheckBoxTreeViewParameter(names, visibleNames);
            }
        }

        /******************************************************************************/
        public class BRIVAVIARangeParameter : BRIVAVIAParameter
        {

            public BRIVAVIARangeParameter() : base()
            {
                // These defaults give no fixed values and a Frequency of -1 when the XML has none
                // or an unreadable one.
                HasFixedValues = false;
                Frequency = -1;
            }

            public double Frequency { get; set; }
            public bool HasFixedValues { get; set; }
            public static BRIVAVIARangeParameter FromXmlRangeNode(XmlNode inXmlRangeNode)
            {
                string strFrequency = "";
                bool hasFixedValues = false;

                // HasFixedValues turns true merely because that element is present, whatever its
                // text, so <HasFixedValues>false</HasFixedValues> still sets it; if Frequency
                // appears twice, the later one wins.
                foreach (XmlNode node in inXmlRangeNode)
                {
                    if (node.Name == "Frequency")
                        strFrequency = node.InnerText;
                    else if (node.Name == "HasFixedValues")
                        hasFixedValues = true;
                }

                BRIVAVIARangeParameter param = new BRIVAVIARangeParameter();
                param.HasFixedValues = hasFixedValues;

                double freq = 0;
                // FHDouble.FromString decides which number formats are accepted; when it reports
                // failure, Frequency keeps -1.
                if (FHDouble.FromString(strFrequency, out freq))
                {
                    param.Frequency = freq;
                }

                return param;
            }
        }

        /******************************************************************************/
        public class BRIVAVIAParameterGroup
        {
            /// <summary>
            /// True only when the Alignement attribute is exactly "Horizontal"; a missing attribute
            /// or any other value means vertical.
            /// </summary>
            public bool IsHorizontalAlignement { get; set; }
            public string Name { get; set; }
            public string Icon { get; set; }
            public string ActiveFiltersIcon{ get; set; }
            /// <summary>
            /// Never null, because the private constructor creates the list and FromXml is the only
            /// code that calls that constructor.
            /// </summary>
            public List<BRIVAVIAParameter> Parameters { get; set; }

            public static BRIVAVIAParameterGroup FromXml(XmlNode inXmlGroupNode)
            {
                // defaut values
                string groupName = "";
                string alignment = "Vertical";
                               
                foreach (XmlAttribute att in inXmlGroupNode.Attributes) // Name, Alignement
                {
                    if (att.Name == "Name")
                        groupName = att.InnerText;
                    else if (att.Name == "Alignement")
                        alignment = att.InnerText;
                }

                BRIVAVIAParameterGroup group = new BRIVAVIAParameterGroup();
                group.Name = groupName;
                group.IsHorizontalAlignement = alignment == "Horizontal";
               

                // Only SearchProperty children become parameters, and those for which
                // BRIVAVIAParameter.FromXml returns null are dropped, so Parameters may end up
                // empty.
                foreach (XmlNode node in inXmlGroupNode.ChildNodes)
                {
                    if (node.Name == "SearchProperty") // SearchProperty
                    {
                        BRIVAVIAParameter param = BRIVAVIAParameter.FromXml(node);

                        if (param != null)
                        {
                            group.Parameters.Add(param);
                        }
                    }
                }

                // Icons are chosen by exact group name and each name sets both paths as a pair; a
                // name not listed leaves Icon and ActiveFiltersIcon null.
                if (group.Name == "Familles" || group.Name == "Types de bois")
                {
                    group.Icon = "img\\brivavia_families_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_families_icon_active.png";
                }
                else if (group.Name == "Parements Intérieurs")
                {
                    group.Icon = "img\\brivavia_internal_parement_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_internal_parement_icon_active.png";
                }
                else if (group.Name == "Parements Extérieurs")
                {
                    group.Icon = "img\\brivavia_external_parement_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_external_parement_icon_active.png";
                }
                else if (group.Name == "Feu")
                {
                    group.Icon = "img\\brivavia_feu_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_feu_icon_active.png";
                }
                else if (group.Name == "Acoustique")
                {
                    group.Icon = "img\\brivavia_acoustic_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_acoustic_icon_active.png";
                }
                else if (group.Name == "Thermique")
                {
                    group.Icon = "img\\brivavia_thermic_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_thermic_icon_active.png";
                }
                else if (group.Name == "Hauteur de solives")
                {
                    group.Icon = "img\\brivavia_solives_height_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_solives_height_icon_active.png";
                }
                else if (group.Name == "Epaisseurs")
                {
                    // "Epaisseurs" uses the same pair of image paths as "Hauteur de solives".
                    group.Icon = "img\\brivavia_solives_height_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_solives_height_icon_active.png";
                }
                else if (group.Name == "Sections")
                {
                    group.Icon = "img\\brivavia_sections_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_sections_icon_active.png";
                }
                else if (group.Name == "Types de produit")
                {
                    group.Icon = "img\\brivavia_sturctural_wood_types_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_sturctural_wood_types_icon_active.png";
                }
                else if(group.Name == "Types de panneau")
                {
                    group.Icon = "img\\brivavia_wood_types_icon.png";
                    group.ActiveFiltersIcon = "img\\brivavia_wood_types_icon_active.png";
                }

                // A group is always returned, even with no name and no parameters.
                return group;
            }

            private BRIVAVIAParameterGroup()
            {
                Parameters = new List<BRIVAVIAParameter>();
            }
        }

        /******************************************************************************/
        /// <summary>
        /// Return the BRIVAVIAConfiguration Syngloton
        /// Instanciate it if doesn't exist
        /// </summary>
        public static BRIVAVIAConfiguration Get()
        {
            if (sSyngloton == null)
                sSyngloton = new BRIVAVIAConfiguration();

            return sSyngloton;
        }

        /******************************************************************************/
        private BRIVAVIAConfiguration()
        {
        }

        public bool IsParoisAvailable(string inParoiId)
        {
            // Returns true for every id; the argument is not read.
            return true;
        }

        /// <summary>
        /// Each call reloads the XML file, so edits to it take effect without a restart. An unknown
        /// id leads to a failed Load, as in BRIVAVIAColumnsMgr.
        /// </summary>
        public List<BRIVAVIAParameterGroup> GetParametersGroup(string inParoiId)
        {
            // Groups are returned in the order their SearchGroup elements appear in the file.
            List<BRIVAVIAParameterGroup> groups = new List<BRIVAVIAParameterGroup>();

            string resourceFolder = ElmeBex.IO.FHPath.ApplicationResourcesFolderPath();
            resourceFolder = Path.Combine(resourceFolder, "xml");

            // Uses the same id-to-file mapping as BRIVAVIAColumnsMgr.GetDefaultSelectedColumns,
            // including "table1" for the external walls file, so both read the same XML for a
            // given paroi.
            if (inParoiId == "id_internal_structural_walls")
            {
                resourceFolder = Path.Combine(resourceFolder, "murs_interieurs.xml");
            }
            else if (inParoiId == "id_external_walls" || inParoiId == "table1")
            {
                resourceFolder = Path.Combine(resourceFolder, "murs_exterieurs.xml");
            }
            else if (inParoiId == "id_base_floors")
            {
                resourceFolder = Path.Combine(resourceFolder, "planchers_bas.xml");
            }
            else if (inParoiId == "id_intermediate_floors")
            {
                resourceFolder = Path.Combine(resourceFolder, "planchers_intermediaires.xml");
            }
            else if (inParoiId == "id_roofs")
            {
                resourceFolder = Path.Combine(resourceFolder, "toitures.xml");
            }
            else if (inParoiId == BRIVAVIAParoisManager.sStructuralWoodMaterialsId)
            {
                resourceFolder = Path.Combine(resourceFolder, "structural_wood_materials.xml");
            }
            else if (inParoiId == BRIVAVIAParoisManager.sPanelsMaterialsId)
            {
                resourceFolder = Path.Combine(resourceFolder, "panels_materials.xml");
            }

            XmlDocument doc = new XmlDocument();

            doc.Load(resourceFolder);

            // Only the document's first child node is examined, and every SearchGroups element
            // inside it contributes groups.
            foreach (XmlNode node in doc.ChildNodes[0].ChildNodes)
            {
                if (node.Name == "SearchGroups")
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "SearchGroup") // SearchGroup
                        {
                            BRIVAVIAParameterGroup group = BRIVAVIAParameterGroup.FromXml(child);

                            if (group != null)
                            {
                                groups.Add(group);
                            }
                        }
                    }
                }
            }

            return groups;
        }

        /******************************************************************************/
        // The BRIVAVIAConfiguration syngloton
        static BRIVAVIAConfiguration sSyngloton = null;
    }
}
