/*
 * Builds the static solution list for one paroi id by requesting solutions from
 * BRIVAVIABackEndManager and tagging each with the id and a Revit configuration. For external
 * walls it also adds one copy per compatible external parement. For intermediate floors it then
 * expands every solution whose Name matches a family in the joist-height file into one copy per
 * height. Each construction replaces AllSolutions, so the list holds only the last paroi id
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIVAVIA
{
	public class BRIVAVIASolutionsManager
	{
		static public List<BRIVAVIASolution> AllSolutions;
		
		public BRIVAVIASolutionsManager(string inParoiId)
        {

			var localSolutions = BRIVAVIABackEndManager.RequestSolutions(inParoiId);
			var externalParementMgr = new BRIVAVIAExternalParementsManager();
            AllSolutions = new List<BRIVAVIASolution>();
			foreach (var sol in localSolutions)
			{
				sol.ParoisId = inParoiId;
				ManageRevitConfiguration(inParoiId, sol);

				AllSolutions.Add(sol);
				if (NeedDuplicateWithExternalParements(inParoiId))
                {
					foreach (var ext in BRIVAVIAExternalParementsManager.AllExternalParements)
					{
						// A parement fits when the solution lists no compatible names or lists its
						// Name in the semicolon-separated CompatiblesParementExt, e.g. "A;B"
						// accepts parements named A or B. It must also pass the check below: the
						// parement lists no families, or it includes the solution's Famille.
						if(string.IsNullOrEmpty(sol.CompatiblesParementExt) || sol.CompatiblesParementExt.Split(';').ToList().Find(x => x == ext.Name) != null)
						{
                            bool compatible = true;
                            if (!string.IsNullOrEmpty(ext.SolutionsCompatiblesFamilies))
                            {
                                if (ext.SolutionsCompatiblesFamilies.Split(';').ToList().Find(x => x == sol.Famille) == null)
                                {
									compatible = false;
                                }
                            }

                            if(compatible)
                            {
                                BRIVAVIASolution newSol = sol.Copy();
                                newSol.ExternalParement = ext;
                                // The copy gets a fresh configuration instead of keeping the one
                                // copied from sol.
                                ManageRevitConfiguration(inParoiId, newSol);
                                AllSolutions.Add(newSol);
                            }
						}
					}
				}
			}

            // special case, intermediar floors
            if (inParoiId == "id_intermediate_floors")
            {
                List<BRIVAVIASolution> finalList = new List<BRIVAVIASolution>();

                var solivesHeights = BRIVAVIAIntermediarFloorSolivesHeight.GetHeights();

                foreach (var solution in AllSolutions)
                {
                    // A matching solution is replaced by its height variants rather than kept
                    // alongside them. For example, Heights ["200","220"] turns one solution into
                    // two, each holding that value under the E101C02C key. Solutions with no match
                    // pass through unchanged.
                    var solivesH = solivesHeights.Find(x => x.Family == solution.Name);
                    if(solivesH != null)
                    {
                        foreach (var height in solivesH.Heights)
                        {
                            // duplicate the solution
                            var newSol = solution.Copy();

                            // replace the height property
                            var newProperties = newSol.Properties.ToList();

                            // Every existing entry for the height key is dropped before the new
                            // one is appended, so GetPropertyValue sees exactly one height per
                            // variant. A new array is built because the copy shares the original's
                            // Properties array.
                            List<KeyValuePair<string, string>> newProp = new List<KeyValuePair<string, string>>();
							foreach (var item in newProperties)
							{
                                if(item.Key != "E101C02C-C094-474F-9956-27F388FA2489")
								{
                                    newProp.Add(item);
								}
                            }
                            newProp.Add(new KeyValuePair<string, string>("E101C02C-C094-474F-9956-27F388FA2489", height));

                            newSol.Properties = newProp.ToArray();

                            // add it to the list
                            finalList.Add(newSol);
                        }
                    }
                    else
                    {
                        finalList.Add(solution);
                    }
                }

                AllSolutions = finalList;
            }
        }

		public bool NeedDuplicateWithExternalParements(string inParoiId)
        {
			return inParoiId == "id_external_walls";
        }

		/// <summary>
		/// Picks the configuration from the paroi id. Walls get Interior or Exterior by function,
		/// with "table1" counted as exterior. Floors set IsBaseFloors only for base floors, roofs
		/// get the roof configuration, and the two material ids get a bare base configuration. Any
		/// other id leaves RvtConfiguration untouched.
		/// </summary>
		public void ManageRevitConfiguration(string inParoiId, BRIVAVIASolution inSolution)
        {
			if(inParoiId == "id_internal_structural_walls")
            {
				inSolution.RvtConfiguration = new BRIVAVIASolution.RevitWallConfiguration(Autodesk.Revit.DB.WallFunction.Interior);
				return;
            }
			else if(inParoiId == "id_external_walls" || inParoiId == "table1")
            {
				inSolution.RvtConfiguration = new BRIVAVIASolution.RevitWallConfiguration(Autodesk.Revit.DB.WallFunction.Exterior);
				return;
            }
			else if(inParoiId == "id_intermediate_floors")
            {
				inSolution.RvtConfiguration = new BRIVAVIASolution.RevitFloorConfiguration(false);
				return;
            }
			else if (inParoiId == "id_base_floors")
			{
				inSolution.RvtConfiguration = new BRIVAVIASolution.RevitFloorConfiguration(true);
				return;
			}
			else if (inParoiId == "id_roofs")
            {
				inSolution.RvtConfiguration = new BRIVAVIASolution.RevitRoofConfiguration();
				return;
            }
			else if (inParoiId == BRIVAVIAParoisManager.sStructuralWoodMaterialsId || inParoiId == BRIVAVIAParoisManager.sPanelsMaterialsId)
            {
				inSolution.RvtConfiguration = new BRIVAVIASolution.RevitConfiguration();
				return;
            }
		}


	}
}
