/*
 * Decides which result columns are offered for a solution and which of them are checked. The
 * default columns for a paroi id are read from that id's XML resource file, taken from the Column
 * entries of its DefaultColumns elements. GetAllColumns adds one column for each solution property
 * that is non-empty, known and not excluded. The checked set lives in the static sCheckedColumns
 * list, which every caller shares: ClearCheckedColumns and AddCheckedColumn rebuild it,
 * GetSelectedColumns falls back to the XML defaults when it is empty, and GetAllColumns marks a
 * column checked only when its key is in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElmeBex.IO;
using System.Xml;
using System.IO;

namespace BRIVAVIA
{
    /******************************************************************************/
    public class BRIVAVIAColumnsMgr
    {
        public static string sInternalFamilyNameGuid = "{5D542F1E-E03F-40AF-80DA-AC4A9ABEF07D}";
        public static string sInternalExternalParementGuid = "{E55B949C-EECA-4513-9638-55D8B1362397}";
        public static string sInternalThicknessGuid = "{810A9641-E257-4704-8ED1-EA9D15D45329}";


        /******************************************************************************/
        static public void ClearCheckedColumns()
        {
            // Empties the shared checked list, so the next GetSelectedColumns call reloads the
            // defaults for its solution.
            sCheckedColumns.Clear();
        }

        /******************************************************************************/
        static public void AddCheckedColumn(BRIVAVIAColumn column)
        {
            // Appends without a duplicate check, so adding the same column twice keeps both
            // entries.
            sCheckedColumns.Add(column);
        }

        /******************************************************************************/
        static public List<BRIVAVIAColumn> GetSelectedColumns(BRIVAVIASolution inSolution)
        {
            // An empty list is read as "nothing chosen yet" and replaced by the defaults of the
            // solution's ParoisId; those defaults are all created checked.
            if (sCheckedColumns.Count == 0)
            {
                sCheckedColumns = GetDefaultSelectedColumns(inSolution.ParoisId);
            }

            // Returns the shared list itself, not a copy, so a caller that changes it changes the
            // checked state seen by later calls.
            return sCheckedColumns;
        }

        /******************************************************************************/
        static List<BRIVAVIAColumn> GetDefaultSelectedColumns(string inParoiId)
        {
            // Builds the path resources folder / xml / file name; the id picks the file, and
            // "table1" is accepted as a second id for the external walls file.
            string resourceFolder = ElmeBex.IO.FHPath.ApplicationResourcesFolderPath();
            resourceFolder = Path.Combine(resourceFolder, "xml");

            if (inParoiId == "id_internal_structural_walls"
                )
            {
                resourceFolder = Path.Combine(resourceFolder, "murs_interieurs.xml");
            }
            else if(inParoiId == "id_external_walls" || inParoiId == "table1")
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

            // When no id matches, the path still names the xml folder itself, so Load throws
            // rather than returning an empty list.
            XmlDocument doc = new XmlDocument();
            doc.Load(resourceFolder);
            List<BRIVAVIAColumn> columns = new List<BRIVAVIAColumn>();

            // Only the document's first child node is searched; every DefaultColumns element
            // inside it contributes, so several such elements add up.
            foreach (XmlNode node in doc.ChildNodes[0].ChildNodes)
            {
                if (node.Name == "DefaultColumns")
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name == "Column")
                        {
                            string key = "";
                            string title = "";
                            bool isForcedChecked = false;

                            // Attributes are matched by exact, case-sensitive name;
                            // IsForcedChecked counts only for the exact text "true", so "True" or
                            // "1" leave it false.
                            foreach (XmlAttribute att in childNode.Attributes)
                            {
                                if (att.Name == "GUID")
                                    key = att.InnerText;
                                else if (att.Name == "Title")
                                    title = att.InnerText;
                                else if (att.Name == "IsForcedChecked")
                                    isForcedChecked = att.InnerText == "true";
                            }

                            // A column needs both a GUID and a Title; an entry missing either is
                            // skipped without error.
                            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(title))
                            {
                                // Defaults are created checked: GUID="g", Title="Width",
                                // IsForcedChecked="false" gives a column with mIsChecked true and
                                // mForcedChecked false.
                                columns.Add(new BRIVAVIAColumn(key, title, true, isForcedChecked));
                            }
                        }
                    }
                }

            }

            return columns;
        }

        /******************************************************************************/
        public class BRIVAVIAColumn
        {
            /// <summary>
            /// One selectable column: mKey is the property GUID it shows, matched against property
            /// Guids and checked-list keys, and mName is its title.
            /// </summary>
            public string mName;
            public string mKey;
            public bool mIsChecked;
            public bool mForcedChecked;

            /******************************************************************************/
            public BRIVAVIAColumn(string inKey, string inName, bool isChecked, bool isForcedCheked = false)
            {
                mName = inName;
                mKey = inKey;
                // A forced column is always created checked: (key, name, false, true) gives
                // mIsChecked true.
                mIsChecked = isChecked || isForcedCheked;
                mForcedChecked = isForcedCheked;
            }
        }

        /******************************************************************************/
        static List<BRIVAVIAColumn> sCheckedColumns = new List<BRIVAVIAColumn>();

        /******************************************************************************/
        static public List<BRIVAVIAColumn> GetAllColumns(BRIVAVIASolution inSolution)
        {
            List<BRIVAVIAColumn> allColumns = new List<BRIVAVIAColumn>();

            // Default columns come first, in XML order, and the solution properties follow them.
            allColumns.AddRange(GetDefaultSelectedColumns(inSolution.ParoisId));
                        
            // Properties are visited in the reverse of the order in which inSolution.Properties
            // enumerates them, so the last property appears first among the added columns.
            foreach (KeyValuePair<string, string> prop in inSolution.Properties.Reverse())
            {

                // the other properties, only if their value is not empty
                if (!string.IsNullOrEmpty(prop.Value))
                {
                    // Looks the GUID up in the property manager's current dictionary; a property
                    // with no matching entry is dropped.
                    BRIVAVIAProperty brivaviaProp = BRIVAVIAPropertyManager.Get().CurrentDictionnary.Find(x => x.Guid == prop.Key);
                    // A fixed set of GUIDs and "#"-prefixed keys is kept out of the list. Nothing
                    // is compared with the default columns, so a property whose GUID is already a
                    // default column is added a second time.
                    if (brivaviaProp != null
                        && brivaviaProp.Guid != "D2EEA4D8-0289-40EF-B402-BD53246EDB9F" //Internal Name
                        && brivaviaProp.Guid != "C2131721-62B6-4B30-A440-A3F4BFD93E12" //Internal Ext. Paroi
                        && brivaviaProp.Guid != "BD3E2AF0-BFCA-419B-BB6F-451935B074A7" //Internal Épaisseur
                        && brivaviaProp.Guid != "731776B7-A9C3-437D-BED1-1ADA12373D39" //CBC Name 1
                        && brivaviaProp.Guid != "A589796E-5277-4742-8D08-2A61D74FC515"  //Référence catalogue
                        && brivaviaProp.Guid != "#SECTION_DEPTH"
                        && brivaviaProp.Guid != "#MATERIAL_NAME"
                        && brivaviaProp.Guid != "#SECTION_WIDTH"
                        ) 
                    {
                        allColumns.Add(new BRIVAVIAColumn(brivaviaProp.Guid, brivaviaProp.Name, false, false));
                    }
                }

            }

            // The final checked state depends only on whether the key is in sCheckedColumns, which
            // replaces the value set at construction, forced columns included; with an empty
            // checked list, every column comes back unchecked.
            foreach (BRIVAVIAColumn column in allColumns)
            {
                if (sCheckedColumns.Find(x => x.mKey == column.mKey) != null)
                    column.mIsChecked = true;
				else
                    column.mIsChecked = false;
            }

            // A new list is built on each call and not stored, so checking its columns changes
            // nothing shared unless the caller passes them to AddCheckedColumn.
            return allColumns;

        }
    }
}
