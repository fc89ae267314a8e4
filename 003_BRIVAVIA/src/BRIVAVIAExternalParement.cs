/*
 * Describes external parements and caches the full list in a static field shared by every manager:
 * the first construction fetches it from BRIVAVIABackEndManager, and later constructions reuse it.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ElmeBex;

namespace BRIVAVIA
{
    public class BRIVAVIAExternalParement
	{
        public string Name { get; set; }
        public int Thickness { get; set; }
        public string SolutionsCompatiblesFamilies { get; set; }

        public string ComputeName()
		{
            // A Name of "Brick" with Thickness 20 gives "Brick 20 mm".
            return (Name + " " + Thickness.ToString() + " mm" );
		}
	}
    public class BRIVAVIAExternalParementsManager
    {
        public static List<BRIVAVIAExternalParement> AllExternalParements = null;

        public BRIVAVIAExternalParementsManager()
        {
            if (AllExternalParements == null)
                AllExternalParements = BRIVAVIABackEndManager.TmpRequestExternalParements();
        }
    }
}
