/*
 * Loads and caches the joist-height lists per family that BRIVAVIASolutionsManager uses to split
 * intermediate-floor solutions. They are read from a JSON array of Family/Heights objects in a
 * resources file.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System.IO;
using ElmeBex.IO;

namespace BRIVAVIA
{
    public class BRIVAVIAIntermediarFloorSolivesHeight
    {
        private static List<BRIVAVIAIntermediarFloorSolivesHeight> sSolivesHeights;
		public string Family { get;set; }
		public string[] Heights { get; set; }

        public static List<BRIVAVIAIntermediarFloorSolivesHeight> GetHeights()
        {
            if(sSolivesHeights != null)
            {
                return sSolivesHeights;
            }

            // The empty list is stored before the file is read, so if opening or parsing throws,
            // later calls return this empty list instead of trying again.
            sSolivesHeights = new List<BRIVAVIAIntermediarFloorSolivesHeight>();
            using (StreamReader sr = new StreamReader(Path.Combine(FHPath.ApplicationResourcesFolderPath(), "bdd\\hauteurs_solives_pi.txt")))
            {
                sSolivesHeights = Newtonsoft.Json.JsonConvert.DeserializeObject<BRIVAVIAIntermediarFloorSolivesHeight[]>(sr.ReadToEnd()).ToList();
                sr.Close();

            }

            return sSolivesHeights;
        }
    }
}
