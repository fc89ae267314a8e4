/*
 * Loads the paroi kinds from BRIVAVIABackEndManager and assigns each one a logo file according to
 * its ID. One BRIVAVIAParoisManager instance is reached through Get(). Initialise must run before
 * CurrentParois is read. The static ID strings are the keys that Initialise compares against.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ElmeBex;


namespace BRIVAVIA
{
    public class BRIVAVIAParoi
    {
        public string Name { get; set; }
        public string ID { get; set; }
        public string LogoFileName { get; set; }
    }

    #region Data structure for BRIVAVIA requests

    public class BRIVAVIAParoisManager
    {
        #region Syngleton section
        public static BRIVAVIAParoisManager sSyngloton = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static BRIVAVIAParoisManager Get()
        {
            if (sSyngloton == null)
                sSyngloton = new BRIVAVIAParoisManager();

            return sSyngloton;
        }
        #endregion

        #region Member variables
        /// <summary>
        /// These values must match the IDs returned by the back end, or no logo is assigned to
        /// those parois.
        /// </summary>
        public static string sInteriorWallID = "id_internal_structural_walls"; 
         public static string sExteriorWallID = "id_external_walls";
         public static string sIntermediarFloorID = "id_intermediate_floors";
         public static string sBaseFloorID = "id_base_floors";
         public static string sRoofId = "id_roofs";
         public static string sStructuralWoodMaterialsId = "id_structural_wood_materials";
         public static string sPanelsMaterialsId = "id_panels_materials";

        /// <summary>
        /// Stays null until Initialise runs, and each call to Initialise replaces the list.
        /// </summary>
        public List<BRIVAVIAParoi> CurrentParois { get; set; }
        #endregion

        #region Eodes
        /// <summary>
        /// The rename must come before the logo chain, so that a back-end ID of "table1" gets the
        /// exterior wall logo. IDs that match no branch keep whatever LogoFileName they arrived
        /// with.
        /// </summary>
        public void Initialise()
        {
            CurrentParois = BRIVAVIABackEndManager.RequestParoisKind();
            foreach (BRIVAVIAParoi p in CurrentParois)
            {
                if (p.ID == "table1")
                    p.ID = BRIVAVIAParoisManager.sExteriorWallID;

                if (p.ID == BRIVAVIAParoisManager.sInteriorWallID)
                    p.LogoFileName = "brivavia_murs_porteurs_int.png";

                else if (p.ID == BRIVAVIAParoisManager.sExteriorWallID || p.ID == "table1")
                    p.LogoFileName = "brivavia_murs_ext.png";

                else if (p.ID == BRIVAVIAParoisManager.sIntermediarFloorID)
                    p.LogoFileName = "brivavia_planchers_interm.png";

                else if (p.ID == BRIVAVIAParoisManager.sBaseFloorID)
                    p.LogoFileName = "brivavia_planchers_bas.png";

                else if (p.ID == "id_roof_terrasse")
                    p.LogoFileName = "brivavia_toiture_terrasse.png";

                else if (p.ID == "id_fob")
                    p.LogoFileName = "brivavia_fob.png";
                    
                else if (p.ID == "id_roofs")
                    p.LogoFileName = "brivavia_toitures.png";
                    
            }
        }


        /// <summary>
        /// Being private, it keeps code outside the class from creating instances, so every caller
        /// goes through Get().
        /// </summary>
        BRIVAVIAParoisManager() { }
        #endregion
    }
    #endregion
}
