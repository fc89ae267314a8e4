using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using ElmeBex;

namespace BRIVAVIA
{
    public class BRIVAVIAProperty
    {
        #region Constants
        public const string sInternalParementProperty = "C2131721-62B6-4B30-A440-A3F4BFD93E12";
        public const string sFireResistanceProperty = "D2EEA4D8-0289-40EF-B402-BD53246EDB9F";
        public const string sAcousticAffaiblissementProperty = "BD3E2AF0-BFCA-419B-BB6F-451935B074A7";
        public const string sFloorAcousticAffaiblissementProperty = "731776B7-A9C3-437D-BED1-1ADA12373D39";
        public const string sThermicTransmissionCoefficientProperty = "A589796E-5277-4742-8D08-2A61D74FC515";

        public const string sExteriorIsolantThickness = "F0787127-649D-44B4-A587-37C2A06ACE31";
        public const string sExteriorIsolantThermicConductivity = "D08163B4-C828-459F-8081-C94606F50DD9";

        public const string sInteriorIsolantThickness = "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469";
        public const string sInteriorIsolantThermicConductivity = "78BDF282-588F-466C-8B37-6CAF10008BD5";

        public const string sIsolantThicknessProperty = "978E0702-C92D-4965-9A28-8054DAFD3E93";
        public const string sIsolantThermicConductivity = "10CF9AF6-9B2D-417A-81C9-F1211CE9ABDC";

        public const string sParoisThermicResistanceProperty = "064409E0-A2FC-4750-B195-3DE246F1BA49";
        public const string sInternalParementThicknessProperty = "E7E60E9C-D67C-489A-B1BA-D07EC162DC3F"; 
        public const string sOssatureThicknessProperty = "6658DB87-ED18-4F5D-85EA-C20B7B4CCB21";
        public const string sOssatureAntraxProperty = "A49950D5-3B18-4DA4-8EB2-E09C339908D3";
        public const string sFamilyNameFakeProperty = "#FAMILY_NAME";
        public const string sExternalParementNameFakeProperty = "#PAREMENT_NAME";
        public const string sExternalParementThicknessFakeProperty = "#PAREMENT_THICKNESS";
        public const string sIntermediarFloorOssatureHeight = "E101C02C-C094-474F-9956-27F388FA2489";
        public const string sSolutionURLProperty = "BCA32353-C3FB-442E-A40C-71CC4D13CE49";
        public const string sMaterialDepthProperty = "#SECTION_DEPTH";
        public const string sMaterialWidthProperty = "#SECTION_WIDTH";
        public const string sMaterialNameProperty = "#MATERIAL_NAME";
        #endregion

        #region Member Variables
        public string Guid { get; set; }

        private string mName;
        public string Name { get
            {
                if (string.IsNullOrEmpty(mName))
                    return "";

                return mName;
            }
            set
            {
                mName = value;
            }
        }
        public CaoParameterData CAOData { get; set; }
        public string TMPCAOData { get; set; }
        public string UnitString { get; set; }
        private string mDescription;
        public string Description
        {
            get
            {
                if (string.IsNullOrEmpty(mDescription))
                    return "";

                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        public string ParameterType { get; set; }
        #endregion

        #region CaoParameterData
        public class CaoParameterData
        {
            public string ParameterType { get; set; }
        }
        #endregion

        #region Codes
        public bool IsBRIVAVIAFakeProperty()
        {
            return Guid.StartsWith("#");
        }
        #endregion
    }

    #region Data structure for BRIVAVIA requests

    public class BRIVAVIAPropertyManager
    {
        #region Syngleton section
        private static BRIVAVIAPropertyManager mSyngloton;
        public static BRIVAVIAPropertyManager Get()
        {
            if (mSyngloton == null)
                mSyngloton = new BRIVAVIAPropertyManager();

            return mSyngloton;
        }
        #endregion

        #region Member variables
        public List<BRIVAVIAProperty> CurrentDictionnary;
        #endregion

        #region Eodes
        public BRIVAVIAPropertyManager()
        {
            CurrentDictionnary = new List<BRIVAVIAProperty>();
        }

        public void Initialise()
        {
            string appDataFolder = ElmeBex.IO.FHPath.ApplicationDataFolderPath();
            if (System.IO.Directory.Exists(appDataFolder))
                RvtSharedParameterFilePath = System.IO.Path.Combine(appDataFolder, "BRIVAVIA_SharedParameterFileName.txt");

            CurrentDictionnary = BRIVAVIABackEndManager.RequestBRIVAVIAParameters();

            //Additional properties
            BRIVAVIAProperty familyName = new BRIVAVIAProperty();
            familyName.Guid = BRIVAVIAProperty.sFamilyNameFakeProperty;
            familyName.Name = "FamilyName";
            CurrentDictionnary.Add(familyName);

            //The ExternalParement name
            BRIVAVIAProperty externalParementName = new BRIVAVIAProperty();
            externalParementName.Guid = BRIVAVIAProperty.sExternalParementNameFakeProperty;
            externalParementName.Name = "ExternalParement";
            CurrentDictionnary.Add(externalParementName);

            //The ExternalParement thickness
            BRIVAVIAProperty externalParementThickness = new BRIVAVIAProperty();
            externalParementThickness.Guid = BRIVAVIAProperty.sExternalParementThicknessFakeProperty;
            externalParementThickness.Name = "ExternalParementThickness";
            CurrentDictionnary.Add(externalParementThickness);

            BRIVAVIAProperty intermediarFloorOssatureHeight = new BRIVAVIAProperty();
            intermediarFloorOssatureHeight.Guid = BRIVAVIAProperty.sIntermediarFloorOssatureHeight;
            intermediarFloorOssatureHeight.Name = "Hauteur des solives";
            intermediarFloorOssatureHeight.ParameterType = "LENGTH";
            CurrentDictionnary.Add(intermediarFloorOssatureHeight);

            //The Section depth
            BRIVAVIAProperty materialDepth = new BRIVAVIAProperty();
            materialDepth.Guid = BRIVAVIAProperty.sMaterialDepthProperty;
            materialDepth.Name = "MaterialDepth";
            CurrentDictionnary.Add(materialDepth);

            //The Section Width
            BRIVAVIAProperty materialWidth = new BRIVAVIAProperty();
            materialWidth.Guid = BRIVAVIAProperty.sMaterialWidthProperty;
            materialWidth.Name = "MaterialWidth";
            CurrentDictionnary.Add(materialWidth);

            //The Material name
            BRIVAVIAProperty materialName = new BRIVAVIAProperty();
            materialName.Guid = BRIVAVIAProperty.sMaterialNameProperty;
            materialName.Name = "MaterialName";
            CurrentDictionnary.Add(materialName);

            WriteSharedParameterFile(CurrentDictionnary);
        }

        void WriteSharedParameterFile(List<BRIVAVIAProperty> inParameters)
        {
            if (inParameters.Count == 0)
                return;

            using (System.IO.StreamWriter outFile = new System.IO.StreamWriter(RvtSharedParameterFilePath, false , Encoding.Unicode))
            {
                outFile.WriteLine("# This is a Revit shared parameter file.");
                outFile.WriteLine("# Do not edit manually.");
                outFile.WriteLine("*META\tVERSION\tMINVERSION");
                outFile.WriteLine("META\t2\t1");
                outFile.WriteLine("*GROUP\tID\tNAME");
                outFile.WriteLine("GROUP\t1\tBRIVAVIA");
                outFile.WriteLine("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE");
                foreach (BRIVAVIAProperty current in inParameters)
                {
                    if (current.IsBRIVAVIAFakeProperty())
                        continue;

                    String ligne;
                    ligne = "PARAM" + "\t";
                    ligne += current.Guid + "\t";
                    ligne += current.Name + "\t";
                    ligne += current.ParameterType + "\t";
                    ligne += "\t";
                    ligne += "1" + "\t";
                    ligne += "1" + "\t";
                    ligne += current.Description + "\t";
                    ligne += "1";
                    outFile.WriteLine(ligne);
                }
                outFile.Close();
            }
        }
        #endregion

        #region Properties
        public string RvtSharedParameterFilePath
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
}
