/*
 * Turns a BRIVAVIASolution into a new Revit element type. ApplySolution duplicates an existing
 * type of the solution's category, writes each solution property into a shared parameter on the
 * copy and, for host types, replaces its layer structure. The layer list is built separately for
 * walls, floors and roofs from solution properties read by GUID, and each layer names a template
 * material and an optional thermal conductivity. ImportMaterialsFromGabarit makes any missing
 * material variant in the template document and copies it in, and GenerateRvtLayers later finds
 * those materials by the same generated names. All edits to the current document happen inside one
 * transaction, and the materials are imported before the layers are built.
 */
using Autodesk.Revit.DB;
using ElmeBex.Datas;
using ElmeBex.IO;
using ElmeBex.Maths;
using ElmeBex.Quality;
using ElmeBex.UI.Forms;
using RevitUtilities.Doc;
using RevitUtilities.Parameters;
using RevitUtilities.Transactions;
using System;
using System.Collections.Generic;
using System.IO;
using static BRIVAVIA.BRIVAVIASolution;
using static BRIVAVIA.BRIVAVIASolution.RevitWallConfiguration;

namespace BRIVAVIA
{
    /// <summary>
    /// Wraps one Revit document. It turns a BRIVAVIASolution into a new element type with its
    /// material layers and shared parameters.
    /// </summary>
    public class BRIVAVIADocument : FHRevitDocument
    {
        /// <summary>
        /// File name of the template document, looked up in the application resources folder by
        /// ImportMaterialsFromGabarit. The import throws when the file is not there.
        /// </summary>
        public const string sGabaritName = @"Gabarit_2022.rte";
        
        /// <summary>
        /// Names of template materials that solution layers use as bases. A layer's base is found
        /// in the template by one of these exact names and then duplicated under a name that may
        /// add a conductivity suffix.
        /// </summary>
        public const string sGabaritIsolantMaterialName = @"CBC_Isolant";
        public const string sGabaritPareVapeurMaterialName = @"Membrane pare-vapeur";
        public const string sGabaritVoileIsolantMaterialName = @"CBC Voile Travaillant";
        public const string sGabaritInternalParementBA13MaterialName = @"CBC_BA13";
        public const string sGabaritInternalParementBA15FMaterialName = @"CBC_BA15F";
        public const string sGabaritInternalParementBA18MaterialName = @"CBC_BA18";

        /// <summary>
        /// Template material names for exterior claddings, chosen from the cladding name by
        /// GetExternalParementGabaritMaterialName. Several of them are also the cladding names they
        /// are compared against.
        /// </summary>
        public const string sGabaritExternalParementAspectPanneauxMaterialName = @"Aspects panneaux";
        public const string sGabaritExternalParementPlaquesVentiléesEnduitesMaterialName = @"Aspects Enduits - Plaques Ventilées enduites";
        public const string sGabaritExternalParementAspectEnduitsEticsMaterialName = @"Aspects Enduits - ETICS";
        public const string sGabaritExternalParementAspectSpecificMaterialName = @"Aspect spécifique - AT ou DTA";
        public const string sGabaritExternalParementAspectMineral3MaterialName = @"Aspect minéral - Eléments fixés mécaniquement";
        public const string sGabaritExternalParementAspectMineral2MaterialName = @"Aspect minéral - Collés sur plaque";
        public const string sGabaritExternalParementAspectMineral1MaterialName = @"Aspect minéral - Bardage terres cuites";
        public const string sGabaritExternalParementAspectMetalliqueMaterialName = @"Aspect métallique";
        public const string sGabaritExternalParementAspectLAmesBoisVertical = @"Aspect lames bois - Selon NF DTU 41.2 - Lames verticales";
        public const string sGabaritExternalParementAspectLAmesBoisHorizontal = @"Aspect lames bois - Selon NF DTU 41.2 - Lames horizontales";

        /// <summary>
        /// Passes the Revit document to the base wrapper, which supplies RvtDocument and
        /// FindAllElements to every method here.
        /// </summary>
        public BRIVAVIADocument(Document inRvtDocument) : base(inRvtDocument)
        {
        }

        /// <summary>
        /// Creates the type described by the solution unless a type of the same name already passes
        /// the configuration's check. IsChecked is cleared only after a successful commit, and an
        /// early return leaves it as it was.
        /// </summary>
        public void ApplySolution(BRIVAVIASolution inSolution)
        {

            using (var log = new FHWorkflow("Apply Solution " + inSolution.GetTypeName(), true))
            {
                FHLog.LogMessage("Check if type already exists in the current revit document");
                bool typeExists = false;
                string newTypeName = inSolution.GetTypeName();
                // The element list is gathered once, before the transaction, and reused later to
                // find the source type. The duplicate-name check and the source search therefore
                // look at the same elements.
                List<Element> rvtElements = FindAllElements<Element>(inSolution.RvtConfiguration.BuiltInCategory);
                foreach (var item in rvtElements)
                {
                    // A name match counts only for elements that pass CheckElement, so a
                    // same-named element of another kind in the category does not block creation.
                    if (inSolution.RvtConfiguration.CheckElement(item) && item.Name == newTypeName)
                    {
                        typeExists = true;
                        break;
                    }
                }
                // A duplicate is reported to the user and nothing is written, since no transaction
                // has been started yet.
                if (typeExists)
                {
                    FHLog.LogMessage("Type already exists. Leave method");
                    FHUIMessageBox.Show(@"La solution existe déja dans le document", FHUIMessageBox.FHUIButtons.OK, "");
                    return;
                }


                FHLog.LogMessage("Type does not exists. Continue the workflow");
                FHLog.LogMessage("Create And Start Revit Transaction");
                
                // One transaction covers material import, type duplication, parameter binding and
                // the layer structure, because each of them edits the current document.
                using (var tr = new FHTransaction(RvtDocument, "Apply Solution " + inSolution.GetTypeName(), true))
                {
                    tr.Start();
                    FHLog.LogMessage("Import Materials from gabarit file");
                    // Materials are imported first because GenerateRvtLayers finds each layer's
                    // material in the current document by name. Done later, the layers would find
                    // no material.
                    ImportMaterialsFromGabarit(inSolution);
                    FHLog.LogMessage("Find ElementType Element);");
                    // Only the first element that passes CheckElement serves as the source type,
                    // because every branch inside ends with break.
                    foreach (var item in rvtElements)
                    {
                        if (inSolution.RvtConfiguration.CheckElement(item))
                        {
                            // That element is used as an ElementType so that it can be duplicated
                            // under the new name.
                            ElementType elementType = item as ElementType;
                            FHLog.LogMessage("Founded type. Creates the new type", new FHParameter("Type name", inSolution.GetTypeName()));
                            // Duplicate creates the new type under the name tested above, so the
                            // earlier check keeps it from clashing with an existing type of that
                            // kind.
                            ElementType newType = elementType.Duplicate(newTypeName);
                            // When no new type is returned, the loop ends and the transaction
                            // still commits the imported materials.
                            if (newType == null)
                            {
                                break;
                            }
                            using (var log2 = new FHWorkflow("New Type Created. Creates all Parameters", true))
                            { 
                                // One shared parameter accessor, opened on the file path from the
                                // property manager, is reused for every property and disposed
                                // afterwards.
                                using (FHRevitSharedParameterAccessor accessor = new FHRevitSharedParameterAccessor(RvtDocument.Application, BRIVAVIAPropertyManager.Get().RvtSharedParameterFilePath))
                                {
                                    foreach (var kvp in inSolution.Properties)
                                    {
                                        // Each property is set inside its own try, so a missing
                                        // definition or an unparsable value is only logged and the
                                        // remaining properties are still written.
                                        try
                                        {
                                            CreateOrSetParameter(newType, kvp.Key, kvp.Value, accessor);
                                        }
                                        catch (Exception ex)
                                        {
                                            FHLog.LogException(ex);
                                        }
                                    }
                                }
                            }

                            // Only host types carry a compound structure. Any other duplicated
                            // type receives parameters only.
                            if (newType is HostObjAttributes)
                            {
                                using (var log2 = new FHWorkflow("Create the wall layer structure", true))
                                {
                                    CreateLayerStructure(inSolution, newType as HostObjAttributes);
                                    break;
                                }
                            }
                            break;
                        }
                    }

                    FHLog.LogMessage("Commit revit transaction");
                    // Commit keeps the new type, its parameters and bindings, and the imported
                    // materials together.
                    tr.Commit();
                    // An exception raised before this point leaves IsChecked set.
                    inSolution.IsChecked = false;
                }

                
            }
        }

        /// <summary>
        /// Maps an exterior cladding name to the template material name for it. Four cladding names
        /// differ from their material name and are spelled out here, and six others match a
        /// constant exactly. Comparison is exact and case-sensitive, and an unknown name yields an
        /// empty string.
        /// </summary>
        private string GetExternalParementGabaritMaterialName(BRIVAVIAExternalParement inParement)
        {
            // This name differs from its material constant only in letter case, so it must be
            // matched separately.
            if (inParement.Name == "Aspects enduits - ETICS")
            {
                return sGabaritExternalParementAspectEnduitsEticsMaterialName;
            }
            if (inParement.Name == "Aspects enduits - Plaques ventilées enduites")
            {
                return sGabaritExternalParementPlaquesVentiléesEnduitesMaterialName;
            }
            if (inParement.Name == "Aspects panneaux (CP, HPL, Fibres bois, Fibres ciments)")
            {
                return sGabaritExternalParementAspectPanneauxMaterialName;
            }
            if (inParement.Name == (sGabaritExternalParementAspectLAmesBoisHorizontal))
            {
                return sGabaritExternalParementAspectLAmesBoisHorizontal;
            }
            if(inParement.Name == (sGabaritExternalParementAspectLAmesBoisVertical))
            {
                return sGabaritExternalParementAspectLAmesBoisVertical;
            }
            if (inParement.Name == sGabaritExternalParementAspectSpecificMaterialName)
            {
                return sGabaritExternalParementAspectSpecificMaterialName;
            }
            if (inParement.Name == ("Aspect métallique - Plaques, Plaques nérvurés ou ondulés, Bardage rapportés en cuivre ou en aluminium, Clins, Grandes plaques"))
            {
                return sGabaritExternalParementAspectMetalliqueMaterialName;
            }
            if (inParement.Name == (sGabaritExternalParementAspectMineral2MaterialName))
            {
                return sGabaritExternalParementAspectMineral2MaterialName;
            }
            if(inParement.Name == (sGabaritExternalParementAspectMineral1MaterialName))
            {
                return sGabaritExternalParementAspectMineral1MaterialName;
            }
            if(inParement.Name == (sGabaritExternalParementAspectMineral3MaterialName))
            {
                return sGabaritExternalParementAspectMineral3MaterialName;
            }
            return "";
        }

        /// <summary>
        /// Derives the conductivity given to the structure insulation layer. It subtracts the
        /// exterior and interior contributions from a total read from the solution, then divides
        /// the insulation value by that remainder and by 1000. Returns 0 when no total is set and
        /// also when no insulation value is set.
        /// </summary>
        private double ComputeStructureThermicConductivity(BRIVAVIASolution inSolution)
        {
            double result = 0;

            double lEnergeticThickness = 0;
            double lStructureThickness = 0;
            double lOtherLayersThickness = 0;
            

            // The total is read from a first GUID and, when that is empty, from a second one.
            // Values arrive as strings, so each is tested for empty before parsing.
            string lTotalEnergeticThicknessString = inSolution.GetPropertyValue("064409E0-A2FC-4750-B195-3DE246F1BA49");
            if (string.IsNullOrEmpty(lTotalEnergeticThicknessString))
            {
                lTotalEnergeticThicknessString = inSolution.GetPropertyValue("4E6A8C5E-3008-41FD-AB9C-97E7B9FB68F8");
            }

            if (string.IsNullOrEmpty(lTotalEnergeticThicknessString))
            {
                // Si pas renseigné dans la solution, on retourne 0
                return 0;
            }

            // An unparsable total throws instead of falling back to 0, which stops the material
            // build that called this method.
            FHException.ThrowIfFalse(FHDouble.FromString(lTotalEnergeticThicknessString, out lEnergeticThickness),
                "Cannot get double value from string", new FHParameter("Parameter Guid", "064409E0-A2FC-4750-B195-3DE246F1BA49"),
                new FHParameter("Value", lTotalEnergeticThicknessString));





            string lConductivityResistanceString = inSolution.GetPropertyValue("F0787127-649D-44B4-A587-37C2A06ACE31");
            string lExternalParementConductivityString = inSolution.GetPropertyValue("D08163B4-C828-459F-8081-C94606F50DD9");

            #region Other layers thickness

            // The exterior contribution needs both strings present and both parsed values
            // non-zero. Otherwise it adds nothing, which also avoids a division by zero.
            if (!string.IsNullOrEmpty(lConductivityResistanceString) && !string.IsNullOrEmpty(lExternalParementConductivityString)
                   )
            {
                double lConductivityResistance = 0;
                FHException.ThrowIfFalse(FHDouble.FromString(lConductivityResistanceString, out lConductivityResistance),
                "Cannot get double value from string", new FHParameter("Parameter Guid", "F0787127-649D-44B4-A587-37C2A06ACE31"),
                new FHParameter("Value", lConductivityResistanceString));

                double lExternalParementConductivity = 0;
                FHException.ThrowIfFalse(FHDouble.FromString(lExternalParementConductivityString, out lExternalParementConductivity),
                "Cannot get double value from string", new FHParameter("Parameter Guid", "D08163B4-C828-459F-8081-C94606F50DD9"),
                new FHParameter("Value", lExternalParementConductivityString));

                if (!FHDouble.IsZero(lConductivityResistance) && !FHDouble.IsZero(lExternalParementConductivity))
                {
                    // For example, values of 40 and 0.02 add 40 / (0.02 × 1000) = 2.
                    lOtherLayersThickness += lConductivityResistance / (lExternalParementConductivity * 1000);
                }

            }



            // The interior pair is read in the same way and added under the same rule: both values
            // present and both non-zero.
            string lInternalParementConductivityString = inSolution.GetPropertyValue("83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469");
            string lInternalParementThicknessString = inSolution.GetPropertyValue("78BDF282-588F-466C-8B37-6CAF10008BD5");
            if (!string.IsNullOrEmpty(lInternalParementConductivityString)
                && !string.IsNullOrEmpty(lInternalParementThicknessString))
            {
                double lInternalParementConductivity = 0;
                FHException.ThrowIfFalse(FHDouble.FromString(lInternalParementConductivityString, out lInternalParementConductivity),
                "Cannot get double value from string", new FHParameter("Parameter Guid", "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"),
                new FHParameter("Value", lInternalParementConductivityString));

                double lInternalParementThickness = 0;
                FHException.ThrowIfFalse(FHDouble.FromString(lInternalParementThicknessString, out lInternalParementThickness),
                "Cannot get double value from string", new FHParameter("Parameter Guid", "78BDF282-588F-466C-8B37-6CAF10008BD5"),
                new FHParameter("Value", lInternalParementThicknessString));

                if (!FHDouble.IsZero(lInternalParementConductivity) && !FHDouble.IsZero(lInternalParementThickness))
                {
                    lOtherLayersThickness += lInternalParementConductivity / (lInternalParementThickness * 1000);
                }
            }

            #endregion

            #region Structure thickness

            // This remainder is the divisor for the insulation value below.
            lStructureThickness = lEnergeticThickness - lOtherLayersThickness;

            #endregion



            // The insulation value is read the same way as the total: first GUID, then the second
            // GUID when the first is empty.
            string lInsulationThicknessString = inSolution.GetPropertyValue("978E0702-C92D-4965-9A28-8054DAFD3E93");


            if (string.IsNullOrEmpty(lInsulationThicknessString))
            {
                lInsulationThicknessString = inSolution.GetPropertyValue("29DF0152-A24F-44D7-83A7-6D656DC7B328");
            }

            if (!string.IsNullOrEmpty(lInsulationThicknessString))
            {
                double lInsulationThickness = 0;
                FHException.ThrowIfFalse(FHDouble.FromString(lInsulationThicknessString, out lInsulationThickness),
                "Cannot get double value from string", new FHParameter("Parameter Guid", "978E0702-C92D-4965-9A28-8054DAFD3E93"),
                new FHParameter("Value", lInsulationThicknessString));


                // For example, a total of 200 with no other contributions and an insulation value
                // of 145 gives 145 / 200 / 1000 = 0.000725.
                result = (lInsulationThickness / lStructureThickness /1000);
            }

            return result;
        }

    #region Get Materials variables
        /// <summary>
        /// Describes one layer: the template material name, the conductivity in W/(m·K), the
        /// thickness in millimetres (converted later in GenerateRvtLayers) and the Revit layer
        /// function.
        /// </summary>
        public class BRIVAVIAMaterial
        {
            public string GabaritName { get; set; }
            public double ThermicConductivity { get; set; }
            public double Thickness { get; set; }

            public MaterialFunctionAssignment RvtFunctionAssignment { get; set; }

            /// <summary>
            /// ToString builds the material name used both to create the material and to find it
            /// again, so the same layer must produce the same string in every call.
            /// </summary>
            public override string ToString()
            {
                if (FHDouble.IsZero(ThermicConductivity))
                {
                    return GabaritName;
                }
                else
                {
                    // For example, CBC_Isolant with 0.035 gives CBC_Isolant-0.035W/(m.K). N3
                    // formats with the current culture, so the decimal and group separators follow
                    // that culture.
                    return GabaritName + "-" + ThermicConductivity.ToString("N3") + "W/(m.K)";
                }
            }
        }

        /// <summary>
        /// Builds the wall layers from exterior to interior: cladding, exterior insulation, a fixed
        /// working board, structure insulation, vapour membrane, interior insulation, an optional
        /// filler and the interior sheets. nbExter counts only the cladding, and nbInter counts
        /// every layer from the membrane inward. These counts later fix the exterior and interior
        /// shells.
        /// </summary>
        private List<BRIVAVIAMaterial> GetWallSolutionMaterials(BRIVAVIASolution inSolution, out int nbInter, out int nbExter)
        {
            nbExter = 0;
            nbInter = 0;
            List<BRIVAVIAMaterial> result = new List<BRIVAVIAMaterial>();

            // Computed once up front. Only the structure insulation layer uses it.
            double structureThermicConductivity = ComputeStructureThermicConductivity(inSolution);

            // Without an exterior cladding, the list starts at the exterior insulation and nbExter
            // stays 0.
            if (inSolution.ExternalParement != null)
            {
                BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                brivaviaMaterial.ThermicConductivity = 0;
                brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Substrate;
                brivaviaMaterial.Thickness = inSolution.ExternalParement.Thickness;
                brivaviaMaterial.GabaritName = GetExternalParementGabaritMaterialName(inSolution.ExternalParement);
                result.Add(brivaviaMaterial);
                nbExter++;

            }

            // Layer traitement thermique conductible exterieur
            {
                // These are the same two properties used for the exterior contribution in
                // ComputeStructureThermicConductivity. Here the first gives the layer thickness
                // and the second its conductivity.
                string sResistanceThermique = inSolution.GetPropertyValue("F0787127-649D-44B4-A587-37C2A06ACE31"); // Rchev_th_damper1
                string sConductivite = inSolution.GetPropertyValue("D08163B4-C828-459F-8081-C94606F50DD9"); // lis_M2_C_W


                if (!string.IsNullOrEmpty(sResistanceThermique) && !string.IsNullOrEmpty(sConductivite))
                {
                    double resistanceThermique = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sResistanceThermique, out resistanceThermique),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "F0787127-649D-44B4-A587-37C2A06ACE31"),
                    new FHParameter("Value", sResistanceThermique));

                    double conductivite = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sConductivite, out conductivite),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "D08163B4-C828-459F-8081-C94606F50DD9"),
                    new FHParameter("Value", sConductivite));
                    // The layer is added only when both values are non-zero, so an unset or zero
                    // property leaves it out.
                    if (!FHDouble.IsZero(resistanceThermique) && !FHDouble.IsZero(conductivite))
                    {
                        BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                        brivaviaMaterial.GabaritName = sGabaritIsolantMaterialName;
                        brivaviaMaterial.ThermicConductivity = conductivite;
                        brivaviaMaterial.Thickness = resistanceThermique;
                        brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                        result.Add(brivaviaMaterial);
                    }

                }

            }



            // Layer Voile travaillant extérieur
            {
                // This board is added whatever the solution contains.
                BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                brivaviaMaterial.GabaritName = sGabaritVoileIsolantMaterialName;
                brivaviaMaterial.ThermicConductivity = 0;
                // The thickness is a fixed 10, in millimetres like every layer thickness here.
                brivaviaMaterial.Thickness = 10;
                brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                result.Add(brivaviaMaterial);
            }

            // Layer structure allégée
            {
                // Reads the same first GUID as the insulation value in
                // ComputeStructureThermicConductivity, but without falling back to the second
                // GUID.
                string sStructureIsolante = inSolution.GetPropertyValue("978E0702-C92D-4965-9A28-8054DAFD3E93"); // e_soft LapSiding_2  ou e_tc

                string sStructureEpaisseur = inSolution.GetPropertyValue("10CF9AF6-9B2D-417A-81C9-F1211CE9ABDC"); // Projet0_50



                if (!string.IsNullOrEmpty(sStructureIsolante))
                {
                    double dStructureIsolante = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sStructureIsolante, out dStructureIsolante),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "978E0702-C92D-4965-9A28-8054DAFD3E93"),
                    new FHParameter("Value", sStructureIsolante));

                    double dStructureEpaisseur = 0;
                    FHDouble.FromString(sStructureEpaisseur, out dStructureEpaisseur);
                    // A zero thickness leaves the layer out. When the computed conductivity is 0,
                    // ToString gives the plain template name.
                    if (!FHDouble.IsZero(dStructureIsolante))
                    {
                        BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                        brivaviaMaterial.GabaritName = sGabaritIsolantMaterialName;
                        brivaviaMaterial.ThermicConductivity = structureThermicConductivity;
                        brivaviaMaterial.Thickness = dStructureIsolante;
                        brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                        result.Add(brivaviaMaterial);
                    }
                }
            }

            // Layer Pare vapeur
            {
                // The membrane is always added and opens the interior shell count. Its thickness
                // stays at the default 0.
                BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                brivaviaMaterial.GabaritName = sGabaritPareVapeurMaterialName;
                brivaviaMaterial.ThermicConductivity = 0;
                brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Membrane;
                result.Add(brivaviaMaterial);
                nbInter++;
            }



            // Layer Thermo réactif interieur - partie 1
            // Its thickness is part of the interior lining's total, read with the cladding below.
            double lInternalIsolantThickness = 0;
            {
                // Reads the same interior pair that ComputeStructureThermicConductivity uses.
                string sResistanceThermiquePartie1 = inSolution.GetPropertyValue("83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"); // lis_M2_C_W_1
                string sResistanceThermiquePartie1Epaisseur = inSolution.GetPropertyValue("78BDF282-588F-466C-8B37-6CAF10008BD5"); // e1

                if (!string.IsNullOrEmpty(sResistanceThermiquePartie1) && !string.IsNullOrEmpty(sResistanceThermiquePartie1Epaisseur))
                {
                    double thermicConductivity = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sResistanceThermiquePartie1, out thermicConductivity),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"),
                    new FHParameter("Value", sResistanceThermiquePartie1));

                    double thermicConductivityThickness = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sResistanceThermiquePartie1Epaisseur, out thermicConductivityThickness),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "78BDF282-588F-466C-8B37-6CAF10008BD5"),
                    new FHParameter("Value", sResistanceThermiquePartie1Epaisseur));

                    // The layer is added, and its thickness kept for the filler computation below,
                    // only when both parsed values are non-zero. Otherwise the filler subtracts 0.
                    if (!FHDouble.IsZero(thermicConductivity) && !FHDouble.IsZero(thermicConductivityThickness))
                    {
                        BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                        brivaviaMaterial.GabaritName = sGabaritIsolantMaterialName;
                        brivaviaMaterial.ThermicConductivity = thermicConductivityThickness;
                        brivaviaMaterial.Thickness = thermicConductivity;
                        brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                        result.Add(brivaviaMaterial);
                        nbInter++;
                        lInternalIsolantThickness = thermicConductivity;
                    }


                }

            }

            // Layer parement interieur
            {
                string typeParement = inSolution.GetPropertyValue("C2131721-62B6-4B30-A440-A3F4BFD93E12"); // dollar_Va

                string sEpaisseurParement = inSolution.GetInternalParementThickness(); //  M_parement_intérieur_1_0_9
                string sEpaisseurTotaleParement = inSolution.GetPropertyValue("E7E60E9C-D67C-489A-B1BA-D07EC162DC3F"); // e2

                // The interior cladding needs both a type string and a thickness. Without either
                // one, no filler and no interior sheet is added.
                if (!string.IsNullOrEmpty(typeParement) && !string.IsNullOrEmpty(sEpaisseurParement)
                    )
                {


                    double epaisseurParement = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sEpaisseurParement, out epaisseurParement),
                    "Cannot get double value from string", new FHParameter("Value", sEpaisseurParement));

                    // The filler is considered only when a total thickness is also set. A total
                    // that cannot be parsed throws.
                    if (!string.IsNullOrEmpty(sEpaisseurTotaleParement))
                    {
                        double epaisseurTotale = 0;
                        FHException.ThrowIfFalse(FHDouble.FromString(sEpaisseurTotaleParement, out epaisseurTotale),
                        "Cannot get double value from string", new FHParameter("Parameter Guid", "E7E60E9C-D67C-489A-B1BA-D07EC162DC3F"),
                        new FHParameter("Value", sEpaisseurTotaleParement));

                        BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                        brivaviaMaterial.GabaritName = @"";
                        // This extra layer fills the gap between the total thickness and the
                        // cladding thickness, less the interior insulation that sits in it. For
                        // example, a total of 63 with cladding of 26 gives 37 mm. Without a gap,
                        // no layer is added.
                        brivaviaMaterial.Thickness = epaisseurTotale - epaisseurParement - lInternalIsolantThickness;
                        brivaviaMaterial.ThermicConductivity = 0;
                        brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Substrate;
                        // A negative result, where the cladding and the insulation exceed the
                        // total, is dropped as well.
                        if (FHDouble.IsHigher(brivaviaMaterial.Thickness, 0))
                        {
                            result.Add(brivaviaMaterial);
                            nbInter++;
                        }
                    }


                    BRIVAVIAMaterial brivaviaMaterialP = new BRIVAVIAMaterial();
                    // The type string is read as a sheet count in its first character and a
                    // material name from index 2 on. For example, "2 BA13" gives 2 sheets of BA13;
                    // a first character that is not a digit counts as one sheet. A string shorter
                    // than two characters makes Substring throw.
                    string sType = typeParement.Substring(0, 1);
                    int iNb = 1;
                    if (!int.TryParse(sType, out iNb))
                        iNb = 1;

                    string sMatName = typeParement.Substring(2);
                    

                    // Wall names are matched exactly, spaces included, unlike floors and roofs.
                    // Any other name leaves GabaritName unset.
                    if (sMatName == @"BA13")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA13MaterialName;
                    }
                    else if (sMatName == @"BA 15 F")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA15FMaterialName;
                    }
                    else if (sMatName == @"BA 18")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA18MaterialName;
                    }

                    brivaviaMaterialP.ThermicConductivity = 0;
                    // The thickness is split evenly by the sheet count. For example, a cladding of
                    // 26 with a count of 2 gives two layers of 13.
                    brivaviaMaterialP.Thickness = epaisseurParement / iNb;
                    brivaviaMaterialP.RvtFunctionAssignment = MaterialFunctionAssignment.Substrate;
                    result.Add(brivaviaMaterialP);
                    nbInter++;

                    // Only a count of 2 adds a second identical sheet. Both sheets are counted in
                    // nbInter.
                    if (iNb == 2)
                    {
                        BRIVAVIAMaterial brivaviaMaterial2 = new BRIVAVIAMaterial();
                        brivaviaMaterial2.GabaritName = brivaviaMaterialP.GabaritName;
                        brivaviaMaterial2.Thickness = brivaviaMaterialP.Thickness;
                        brivaviaMaterial2.ThermicConductivity = brivaviaMaterialP.ThermicConductivity;
                        brivaviaMaterial2.RvtFunctionAssignment = MaterialFunctionAssignment.Substrate;
                        result.Add(brivaviaMaterial2);
                        
                        nbInter++;
                    }
                }


            }


            return result;
        }

        /// <summary>
        /// Builds the floor layers: structure insulation, a wood layer, a total-thickness layer
        /// with an empty template name, and the interior sheets. nbExter is always 0 here, so the
        /// floor gets no exterior shell.
        /// </summary>
        private List<BRIVAVIAMaterial> GetFloorSolutionMaterials(BRIVAVIASolution inSolution, out int nbInter, out int nbExter)
        {
            nbExter = 0;
            nbInter = 0;
            List<BRIVAVIAMaterial> result = new List<BRIVAVIAMaterial>();

            double structureThermicConductivity = ComputeStructureThermicConductivity(inSolution);


            // Layer structure allégée
            {
                // This structure insulation layer is not counted in nbInter, so it stays out of
                // the interior shell.
                string sStructureIsolante = inSolution.GetPropertyValue("978E0702-C92D-4965-9A28-8054DAFD3E93"); // e_soft LapSiding_2  ou e_tc

                

                if (!string.IsNullOrEmpty(sStructureIsolante))
                {
                    double dStructureIsolante = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sStructureIsolante, out dStructureIsolante),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "978E0702-C92D-4965-9A28-8054DAFD3E93"),
                    new FHParameter("Value", sStructureIsolante));

                    

                    if (!FHDouble.IsZero(dStructureIsolante))
                    {
                        BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                        brivaviaMaterial.GabaritName = sGabaritIsolantMaterialName;
                        brivaviaMaterial.Thickness = dStructureIsolante;
                        brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                        brivaviaMaterial.ThermicConductivity = structureThermicConductivity;
                        result.Add(brivaviaMaterial);
                    }
                }
            }


            // Layer structure bois
            {
                // The wood layer uses the insulation template material with no conductivity, so
                // its name is the plain template name. It is counted in nbInter.
                string sStructureBois = inSolution.GetPropertyValue("83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"); //e_wood


                if (!string.IsNullOrEmpty(sStructureBois))
                {
                    double dStructureBois = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sStructureBois, out dStructureBois),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"),
                    new FHParameter("Value", sStructureBois));



                    if (!FHDouble.IsZero(dStructureBois))
                    {
                        BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                        brivaviaMaterial.GabaritName = sGabaritIsolantMaterialName;
                        brivaviaMaterial.Thickness = dStructureBois;
                        brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                        result.Add(brivaviaMaterial);
                        nbInter++;
                    }
                }
            }


            // This layer is added when its value parses to a non-zero number, and it is counted in
            // nbInter.
            string sTotalEpaisseurIsolantDamper3 = inSolution.GetPropertyValue("E101C02C-C094-474F-9956-27F388FA2489"); //"Total_Ep_isolant_damper3"
            if (!string.IsNullOrEmpty(sTotalEpaisseurIsolantDamper3))
            {
                double dTotalEpaisseurIsolantDamper3 = 0;
                FHException.ThrowIfFalse(FHDouble.FromString(sTotalEpaisseurIsolantDamper3, out dTotalEpaisseurIsolantDamper3),
                "Cannot get double value from string", new FHParameter("Parameter Guid", "E101C02C-C094-474F-9956-27F388FA2489"),
                new FHParameter("Value", sTotalEpaisseurIsolantDamper3));

                if (!FHDouble.IsZero(dTotalEpaisseurIsolantDamper3))
                {
                    BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                    brivaviaMaterial.GabaritName = @"";
                    brivaviaMaterial.Thickness = dTotalEpaisseurIsolantDamper3;
                    brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                    result.Add(brivaviaMaterial);
                    nbInter++;
                }
            }




            // Layer parement interieur
            {
                string typeParement = inSolution.GetPropertyValue("C2131721-62B6-4B30-A440-A3F4BFD93E12"); // dollar_Va


                string sEpaisseurParement = inSolution.GetInternalParementThickness(); // `e_cont_intérieur`

                if (!string.IsNullOrEmpty(typeParement) && !string.IsNullOrEmpty(sEpaisseurParement))
                {


                    BRIVAVIAMaterial brivaviaMaterialP = new BRIVAVIAMaterial();

                    double dEpaisseurParement = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sEpaisseurParement, out dEpaisseurParement),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "E7E60E9C-D67C-489A-B1BA-D07EC162DC3F"),
                    new FHParameter("Value", sEpaisseurParement));

                    string sType = typeParement.Substring(0, 1);
                    int iNb = 1;
                    if (!int.TryParse(sType, out iNb))
                        iNb = 1;

                    // Unlike walls, spaces are removed from the material part and it is
                    // lowercased, so "BA 15 F", "BA15F" and "ba15f" all select the same template
                    // material.
                    string sMatName = typeParement.Substring(2);
                    sMatName = sMatName.Replace(" ", "");
                    sMatName = sMatName.ToLower();

                    if (sMatName == "ba13")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA13MaterialName;
                    }
                    else if (sMatName == "ba15f")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA15FMaterialName;
                    }
                    else if (sMatName == "ba18")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA18MaterialName;
                    }

                    brivaviaMaterialP.ThermicConductivity = 0;
                    brivaviaMaterialP.Thickness = dEpaisseurParement / iNb;
                    // The first sheet is a Finish1 layer, not a Substrate layer as in walls.
                    brivaviaMaterialP.RvtFunctionAssignment = MaterialFunctionAssignment.Finish1; // Nb = 1 : RvtFunctionAssignment = Finish1;
                    result.Add(brivaviaMaterialP);

                    // When the count is 2, a second sheet of the same thickness and material is
                    // added as a Finish2 layer.
                    if (iNb == 2)
                    {
                        BRIVAVIAMaterial brivaviaMaterial2 = new BRIVAVIAMaterial();
                        brivaviaMaterial2.GabaritName = brivaviaMaterialP.GabaritName;
                        brivaviaMaterial2.Thickness = brivaviaMaterialP.Thickness;
                        brivaviaMaterial2.ThermicConductivity = brivaviaMaterialP.ThermicConductivity;
                        brivaviaMaterial2.RvtFunctionAssignment = MaterialFunctionAssignment.Finish2; // Nb = 2 : RvtFunctionAssignment = Finish2;
                        result.Add(brivaviaMaterial2);

                        nbInter++;
                    }
                }
            }


            return result;
        }


        /// <summary>
        /// Builds the roof layers the same way as floors, except that the wood thickness comes from
        /// its own GUID and no total-thickness layer is added. nbExter is always 0.
        /// </summary>
        private List<BRIVAVIAMaterial> GetRoofSolutionMaterials(BRIVAVIASolution inSolution, out int nbInter, out int nbExter)
        {
            nbExter = 0;
            nbInter = 0;
            List<BRIVAVIAMaterial> result = new List<BRIVAVIAMaterial>();

            double structureThermicConductivity = ComputeStructureThermicConductivity(inSolution);

          

            // Layer structure allégée
            {
                string sStructureIsolante = inSolution.GetPropertyValue("978E0702-C92D-4965-9A28-8054DAFD3E93"); // e_soft LapSiding_2  ou e_tc



                if (!string.IsNullOrEmpty(sStructureIsolante))
                {
                    double dStructureIsolante = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sStructureIsolante, out dStructureIsolante),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "978E0702-C92D-4965-9A28-8054DAFD3E93"),
                    new FHParameter("Value", sStructureIsolante));



                    if (!FHDouble.IsZero(dStructureIsolante))
                    {
                        BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                        brivaviaMaterial.GabaritName = sGabaritIsolantMaterialName;
                        brivaviaMaterial.Thickness = dStructureIsolante;
                        brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                        brivaviaMaterial.ThermicConductivity = structureThermicConductivity;
                        result.Add(brivaviaMaterial);
                    }
                }
            }


            // Layer structure bois
            {
                string sStructureBois = inSolution.GetPropertyValue("179B80D3-19B7-40A9-BC40-0AC558844348"); //e_wood


                if (!string.IsNullOrEmpty(sStructureBois))
                {
                    double dStructureBois = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sStructureBois, out dStructureBois),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"),
                    new FHParameter("Value", sStructureBois));



                    if (!FHDouble.IsZero(dStructureBois))
                    {
                        BRIVAVIAMaterial brivaviaMaterial = new BRIVAVIAMaterial();
                        brivaviaMaterial.GabaritName = sGabaritIsolantMaterialName;
                        brivaviaMaterial.Thickness = dStructureBois;
                        brivaviaMaterial.RvtFunctionAssignment = MaterialFunctionAssignment.Structure;
                        result.Add(brivaviaMaterial);
                        nbInter++;
                    }
                }
            }



            // Layer parement interieur
            {
                string typeParement = inSolution.GetPropertyValue("C2131721-62B6-4B30-A440-A3F4BFD93E12"); // dollar_Va
                string sEpaisseurParement = inSolution.GetInternalParementThickness(); // lis_Ep_intérieur (intParement_Thickness)


                // Roof sheets follow the floor rules: the name loses its spaces and is lowercased,
                // and a second sheet is added as Finish2 after the Finish1 sheet.
                if (!string.IsNullOrEmpty(typeParement) && !string.IsNullOrEmpty(sEpaisseurParement))
                {
                    BRIVAVIAMaterial brivaviaMaterialP = new BRIVAVIAMaterial();

                    double dEpaisseurParement = 0;
                    FHException.ThrowIfFalse(FHDouble.FromString(sEpaisseurParement, out dEpaisseurParement),
                    "Cannot get double value from string", new FHParameter("Parameter Guid", "E7E60E9C-D67C-489A-B1BA-D07EC162DC3F"),
                    new FHParameter("Value", sEpaisseurParement));

                    string sType = typeParement.Substring(0, 1);
                    int iNb = 1;
                    if (!int.TryParse(sType, out iNb))
                        iNb = 1;

                    string sMatName = typeParement.Substring(2);
                    sMatName = sMatName.Replace(" ", "");
                    sMatName = sMatName.ToLower();

                    if (sMatName == "ba13")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA13MaterialName;
                    }
                    else if (sMatName == "ba15f")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA15FMaterialName;
                    }
                    else if (sMatName == "ba18")
                    {
                        brivaviaMaterialP.GabaritName = sGabaritInternalParementBA18MaterialName;
                    }

                    brivaviaMaterialP.ThermicConductivity = 0;
                    brivaviaMaterialP.Thickness = dEpaisseurParement / iNb;
                    brivaviaMaterialP.RvtFunctionAssignment = MaterialFunctionAssignment.Finish1; // Nb = 1 : RvtFunctionAssignment = Finish1;
                    result.Add(brivaviaMaterialP);

                    if (iNb == 2)
                    {
                        BRIVAVIAMaterial brivaviaMaterial2 = new BRIVAVIAMaterial();
                        brivaviaMaterial2.GabaritName = brivaviaMaterialP.GabaritName;
                        brivaviaMaterial2.Thickness = brivaviaMaterialP.Thickness;
                        brivaviaMaterial2.ThermicConductivity = brivaviaMaterialP.ThermicConductivity;
                        brivaviaMaterial2.RvtFunctionAssignment = MaterialFunctionAssignment.Finish2; // Nb = 2 : RvtFunctionAssignment = Finish2;
                        result.Add(brivaviaMaterial2);
                        nbInter++;
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Chooses the layer builder from the runtime type of the configuration. It is called twice
        /// per apply, once while importing materials and once while building layers, and both calls
        /// must give the same layer names. Any other configuration gives an empty list with both
        /// counts at 0.
        /// </summary>
        public List<BRIVAVIAMaterial> GetSolutionMaterials(BRIVAVIASolution inSolution, out int nbInter, out int nbExter)
        {
            nbInter = 0;
            nbExter = 0;

            if (inSolution.RvtConfiguration is RevitWallConfiguration)
            {
                return GetWallSolutionMaterials(inSolution, out nbInter, out nbExter);
            }
            else if (inSolution.RvtConfiguration is RevitFloorConfiguration)
            {
                return GetFloorSolutionMaterials(inSolution, out nbInter, out nbExter);
            }
            else if (inSolution.RvtConfiguration is RevitRoofConfiguration)
            {
                return GetRoofSolutionMaterials(inSolution, out nbInter, out nbExter);
            }

            // An empty list means there are no materials to import and no layers to build.
            return new List<BRIVAVIAMaterial>();
        }
        #endregion
        /// <summary>
        /// Makes sure each solution layer's material exists in the current document. It opens the
        /// template and makes any missing variant there by duplicating the base material, giving
        /// the variant its own thermal asset when the conductivity is non-zero. It then copies the
        /// found or made materials into the current document. It must run inside an open
        /// transaction on the current document, because CopyElements writes to it.
        /// </summary>
        public void ImportMaterialsFromGabarit(BRIVAVIASolution inSolution)
        {
            // Get Materials of the current document
            List<Material> materials = FindAllElements<Material>(BuiltInCategory.OST_Materials);
            FHLog.LogMessage("Get list of materials in current document", new FHParameter("Materials number", materials.Count.ToString()));

            // Get Gabarit file path
            string gabaritPath = Path.Combine(ElmeBex.IO.FHPath.ApplicationResourcesFolderPath(), sGabaritName);
            // A missing template file throws before anything is opened.
            FHException.ThrowIfFalse(File.Exists(gabaritPath), "ImportMaterialsFromGabarit : gabarit file not founded", new FHParameter("Gabarit path", gabaritPath));

            // Get Materials list to duplicate in the gabarit file
            List<ElementId> rvtDuplicateMaterialNames = new List<ElementId>();

            // Opens the gabarit file
            FHLog.LogMessage("Open Gabarit File", new FHParameter("Gabarit Path", gabaritPath));
            // The template is opened as a separate document. It is closed in the finally block
            // below, even when a step throws, so it never stays open in the session.
            Document gabaritRvtDocument = RvtDocument.Application.OpenDocumentFile(gabaritPath);
            try
            {
                // Wrapping the template in the same base class gives access to its material
                // search.
                FHRevitDocument gabaritDoc = new FHRevitDocument(gabaritRvtDocument);
                List<Material> gabaritDocMaterials = gabaritDoc.FindAllElements<Material>(BuiltInCategory.OST_Materials);
                FHLog.LogMessage("Get list of materials in gabarit document", new FHParameter("Materials number", gabaritDocMaterials.Count.ToString()));


                FHLog.LogMessage("Get list of materials to create");
                int nbInter = 0;
                int nbExter = 0;
                // This is the same layer list that GenerateRvtLayers builds later, so the names
                // made here are the names looked up there.
                List<BRIVAVIAMaterial> newSolutionMaterials = GetSolutionMaterials(inSolution, out nbInter, out nbExter);

                // Edits to the template need their own transaction. They are committed so that the
                // materials can be copied.
                using (FHTransaction tr = new FHTransaction(gabaritRvtDocument, "Create Materials", true))
                {
                    tr.Start();
                    foreach (BRIVAVIAMaterial brivaviaMaterial in newSolutionMaterials)
                    {
                        // A layer whose template name matches no template material is skipped
                        // here.
                        Material gabaritDocMat = gabaritDocMaterials.Find(x => x.Name == brivaviaMaterial.GabaritName);


                        if (gabaritDocMat != null)
                        {
                            // The variant name is first looked up among the template materials,
                            // which also include variants made earlier in this loop.
                            Material thisDocMaterial = gabaritDocMaterials.Find(x => x.Name == brivaviaMaterial.ToString());

                            // A variant is created only when neither the template nor the current
                            // document has that name. If only the current document has it, nothing
                            // is queued, and the existing material is found by name later.
                            if (thisDocMaterial == null && materials.Find(x => x.Name == brivaviaMaterial.ToString()) == null)
                            {
                                // Le matériaux n'existe pas dans le document en cours, on est besoin de le creer

                                thisDocMaterial = gabaritDocMat.Duplicate(brivaviaMaterial.ToString());
                                // Adding the new material to the list lets a later layer with the
                                // same name, such as a second interior sheet, reuse it instead of
                                // duplicating again.
                                gabaritDocMaterials.Add(thisDocMaterial);
                                // Layers with zero conductivity keep the thermal asset of their
                                // base material.
                                if (!FHDouble.IsZero(brivaviaMaterial.ThermicConductivity))
                                {
                                    PropertySetElement propSetElem = gabaritRvtDocument.GetElement(thisDocMaterial.ThermalAssetId) as PropertySetElement;
                                    if (propSetElem != null)
                                    {
                                        // The asset is copied rather than edited, so the base
                                        // material in the template keeps its own thermal data.
                                        ThermalAsset newThermalAsset = propSetElem.GetThermalAsset().Copy();

                                        newThermalAsset.Name = brivaviaMaterial.ToString();

                                        // The conductivity is stored in Revit internal units,
                                        // converted from W/(m·K).
                                        newThermalAsset.ThermalConductivity = UnitUtils.ConvertToInternalUnits(brivaviaMaterial.ThermicConductivity, UnitTypeId.WattsPerMeterKelvin);

                                        // A new property set element holds the copied asset, and
                                        // the variant is pointed at it.
                                        Element newTempAssestPropSetElem = PropertySetElement.Create(thisDocMaterial.Document, newThermalAsset);

                                        thisDocMaterial.ThermalAssetId = newTempAssestPropSetElem.Id;
                                    }
                                }
                            }


                            // Existing template variants and newly made ones are both queued. An
                            // id appears more than once when two layers share a name.
                            if (thisDocMaterial != null)
                            {
                                rvtDuplicateMaterialNames.Add(thisDocMaterial.Id);
                            }
                        }
                    }
                    tr.Commit();
                }


                // With nothing queued, no copy is made and the current document keeps its
                // materials as they are.
                if (rvtDuplicateMaterialNames.Count > 0)
                {
                    FHLog.LogMessage("Copy Elements to current document");
                    CopyPasteOptions opt = new CopyPasteOptions();
                    // The handler decides what happens when copied elements bring type names that
                    // are already present in the current document.
                    opt.SetDuplicateTypeNamesHandler(new BRIVAVIADuplicateTypeNamesHandler());
                    // Copies the queued materials from the template into the current document with
                    // no transform.
                    ICollection<ElementId> newIds = ElementTransformUtils.CopyElements(
                        gabaritRvtDocument,
                        rvtDuplicateMaterialNames,
                        RvtDocument,
                        Transform.Identity,
                        opt);

                    // A copy that returns no new ids throws. The exception leaves ApplySolution
                    // before the type is duplicated.
                    FHException.ThrowIfFalse(newIds.Count > 0, "ImportMAterialsFromGabarit : cannot copy elements");
                }
                else
                {
                    FHLog.LogMessage("No need to copy elements");
                }
            }
            finally
            {
                // Passing false closes the template without saving, so the variants made in it are
                // not kept in the template file.
                gabaritRvtDocument.Close(false);
            }
        }

        /// <summary>
        /// Used when copying materials from the template: when type names collide, the types
        /// already in the current document are kept.
        /// </summary>
        public class BRIVAVIADuplicateTypeNamesHandler : IDuplicateTypeNamesHandler
        {
            public DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args)
            {
                return DuplicateTypeAction.UseDestinationTypes;
            }
        }

        /// <summary>
        /// Turns each solution layer into a Revit layer with its width in internal units, its
        /// function, and the current-document material whose name equals the layer's ToString. When
        /// no material has that name, it uses an invalid id. It relies on
        /// ImportMaterialsFromGabarit having run first in the same transaction.
        /// </summary>
        public List<CompoundStructureLayer> GenerateRvtLayers(BRIVAVIASolution inSolution, out int nbInter, out int nbExter)
        {

            // All materials are read without a category filter, after the import, so newly copied
            // materials are included.
            List<Material> materials = this.FindAllElements<Material>();


            // The counts produced here are the shell counts that CreateLayerStructure applies.
            List<BRIVAVIAMaterial> generatedMaterials = GetSolutionMaterials(inSolution, out nbInter, out nbExter);
            List<CompoundStructureLayer> result = new List<CompoundStructureLayer>();
            foreach (BRIVAVIAMaterial brivaviaMaterial in generatedMaterials)
            {


                string materialName = brivaviaMaterial.ToString();
                Material RvtMaterial = materials.Find(x => x.Name == materialName);
                ElementId RvtMatId = ElementId.InvalidElementId;
                if (RvtMaterial != null)
                {
                    RvtMatId = RvtMaterial.Id;
                }
                // Widths are converted from millimetres. For example, 10 mm becomes 10 / 304.8 ≈
                // 0.0328 internal units (feet).
                CompoundStructureLayer compoundStructureLayer =  new CompoundStructureLayer(
                    UnitUtils.ConvertToInternalUnits(brivaviaMaterial.Thickness, UnitTypeId.Millimeters),
                    brivaviaMaterial.RvtFunctionAssignment,
                    RvtMatId);
                compoundStructureLayer.LayerCapFlag = false;

                result.Add(compoundStructureLayer);
            }

            return result;
        }

        

        

        

        /// <summary>
        /// Writes the generated layers into the compound structure of the duplicated type and sets
        /// the shell counts returned by the builder.
        /// </summary>
        private void CreateLayerStructure(BRIVAVIASolution inSolution, HostObjAttributes inRvtNewType)
        {
            int nbInter = 0;
            int nbExter = 0;
            List<CompoundStructureLayer> compoundStructureLayers = GenerateRvtLayers(inSolution, out nbInter, out nbExter);




            // Create and replace Rvt Structures with generated layers
            FHLog.LogMessage("Set New Layer Structure to given wall type");
            // A type without a compound structure throws here. ApplySolution does not catch this,
            // so the exception leaves ApplySolution.
            CompoundStructure rvtCompoundStructure = inRvtNewType.GetCompoundStructure();
            FHException.ThrowIfNull(rvtCompoundStructure, "Cannot get wall structure",
               new FHParameter("Wall type Name", inRvtNewType.Name));
            // The layers are set before the shell counts, because the counts refer to the
            // outermost and innermost layers of the new list.
            rvtCompoundStructure.SetLayers(compoundStructureLayers);
            // For a wall, nbInter covers the membrane and every layer inside it, and nbExter
            // covers the cladding. Floors and roofs pass 0 as their exterior count.
            rvtCompoundStructure.SetNumberOfShellLayers(ShellLayerType.Interior, nbInter);
            rvtCompoundStructure.SetNumberOfShellLayers(ShellLayerType.Exterior, nbExter);

            IDictionary<int, CompoundStructureError> errors = null;
            IDictionary<int, int> rl = null;
            rvtCompoundStructure.IsValid(RvtDocument, out errors, out rl);


            // The edited structure takes effect on the type only once it is written back.
            inRvtNewType.SetCompoundStructure(rvtCompoundStructure);
        }




        /// <summary>
        /// Returns the first shared parameter on the type whose GUID matches, or null. A malformed
        /// GUID string makes the Guid constructor throw.
        /// </summary>
        private Parameter FindParameter(string inGuid, ElementType inRvtWallType)
        {
            Guid guid = new Guid(inGuid);
            foreach (Parameter parameter in inRvtWallType.Parameters)
            {
                if (parameter.IsShared && parameter.GUID == guid)
                {
                    return parameter;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first non-shared built-in parameter of the given kind on the type, or null.
        /// </summary>
        private Parameter FindParameter(BuiltInParameter inParameter, ElementType inRvtWallType)
        {

            foreach (Parameter parameter in inRvtWallType.Parameters)
            {
                if (!parameter.IsShared && parameter.Definition is InternalDefinition &&
                    (parameter.Definition as InternalDefinition).BuiltInParameter == inParameter
                    )
                {
                    return parameter;
                }
            }

            return null;
        }

        /// <summary>
        /// Binds the shared definition to the category of the given type as a type parameter, then
        /// returns the parameter that now appears on the type, or null.
        /// </summary>
        private Parameter CreateParameter(BRIVAVIAProperty inBrivaviaProperty, ElementType inRvtWallType, FHRevitSharedParameterAccessor inSharedParameterAccessor)
        {
            using (FHWorkflow wf = new FHWorkflow("CreateParameter"))
            {
                FHLog.LogMessage("Find Revit Parameter Definition", new FHParameter("GUID", inBrivaviaProperty.Guid));
                // The definition comes from the shared parameter file. A GUID that is not in the
                // file throws.
                ExternalDefinition definition = inSharedParameterAccessor.FindDefinition(new Guid(inBrivaviaProperty.Guid));
                FHException.ThrowIfNull(definition, "CreateParameter : Cannot find definition", new FHParameter("GUID", inBrivaviaProperty.Guid));




                Category rvtCategory = inRvtWallType.Category;
                bool bInsertion = false;
                BindingMap bm = RvtDocument.ParameterBindings;

                // If the definition is already bound in the document, the type's category is added
                // to that binding and the binding is reinserted. Otherwise, a new type binding for
                // this category alone is inserted.
                if (bm.Contains(definition))
                {
                    // Contains already the binding
                    FHLog.LogMessage("Document's Parameter Bindings contains already a binding with this definition");
                    
                    Binding element_binding = bm.get_Item(definition);

                    // Only an ElementBinding is extended. With any other binding kind, bInsertion
                    // stays false and the check below throws.
                    if (element_binding is ElementBinding)

                    {

                        ElementBinding thisElementBinding = element_binding as ElementBinding;

                        thisElementBinding.Categories.Insert(rvtCategory);


                        // ReInsert replaces the stored binding so that the added category takes
                        // effect, keeping the definition's own parameter group.
                        bInsertion = bm.ReInsert(definition, thisElementBinding, definition.ParameterGroup);
                    }
                }
                else
                {
                    FHLog.LogMessage("Document's Parameter Bindings does not contains a binding with this definition");
                    CategorySet catSet = RvtDocument.Application.Create.NewCategorySet();

                    catSet.Insert(rvtCategory);
                    Binding newBinding = null;

                    // A type binding makes the parameter appear on the types of the category
                    // rather than on their instances.
                    newBinding = RvtDocument.Application.Create.NewTypeBinding(catSet);
                

                    bInsertion = bm.Insert(definition, newBinding, definition.ParameterGroup);
                }

                // A failed insert throws here, so the test below always sees true.
                FHException.ThrowIfFalse(bInsertion, "Cannot Insert or ReInsert the binding with definition in the current document",
                    new FHParameter("GUID", inBrivaviaProperty.Guid),
                    new FHParameter("Name", inBrivaviaProperty.Name));




                if (bInsertion)
                {

                    FHLog.LogMessage("Binding correclty inserted. Now find the new parameter in the WallType's parameters");
                    // The new parameter is found by definition name, not by GUID, and the first
                    // parameter with that name on the type is returned.
                    foreach (Parameter newP in inRvtWallType.Parameters
                        )
                    {
                        if (newP.Definition.Name == definition.Name)
                        {
                            return newP;
                        }
                    }
                }
            }

            

            return null;
        }

        /// <summary>
        /// Finds or creates the shared parameter on the new type for one solution property, then
        /// writes the value. It throws when the property is not in the current dictionary, or when
        /// the parameter can be neither found nor created. ApplySolution logs such a throw and
        /// moves on to the next property.
        /// </summary>
        private void CreateOrSetParameter(ElementType inRvtWallType, string inGuid, string inValue, FHRevitSharedParameterAccessor inSharedParameterAccessor)
        {
            using (var wf = new FHWorkflow("CreateOrSetParameter", true))
            {
                FHLog.LogMessage("Parameter to create or set", new FHParameter("Guid", inGuid), new FHParameter("Value", inValue));

                FHLog.LogMessage("Find BRIVAVIA Property Definition");
                // The property is looked up by an exact, case-sensitive match on the GUID string.
                BRIVAVIAProperty brivaviaProperty = BRIVAVIAPropertyManager.Get().CurrentDictionnary.Find(x => x.Guid == inGuid);

                FHException.ThrowIfNull(brivaviaProperty, "Cannot find BRIVAVIA Property Definition", new FHParameter("GUID", inGuid));

                FHLog.LogMessage("Find the parameter");
                // An existing shared parameter is reused, so only a type that lacks it gets a new
                // binding.
                Parameter rvtParameter = FindParameter(brivaviaProperty.Guid, inRvtWallType);

                if (
                    rvtParameter == null
                    )
                {
                    FHLog.LogMessage("Parameter does not exists. Create it");

                    rvtParameter = CreateParameter(brivaviaProperty, inRvtWallType, inSharedParameterAccessor);
                }

                FHException.ThrowIfNull(rvtParameter, "Cannot get or create revit parameter",
                 new FHParameter("Guid", inGuid),
                 new FHParameter("Name", brivaviaProperty.Name));



                SetValue(rvtParameter, inValue, brivaviaProperty);


                // For this one property, the value is also written into the type's built-in URL
                // parameter when the type has one.
                if (inGuid == "BCA32353-C3FB-442E-A40C-71CC4D13CE49")
                {
                    rvtParameter = FindParameter(BuiltInParameter.ALL_MODEL_URL, inRvtWallType);
                    if (rvtParameter != null)
                    {
                        SetValue(rvtParameter, inValue, brivaviaProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a string value into a Revit parameter according to its storage type, converting
        /// known unit kinds to internal units. A value that cannot be parsed throws.
        /// </summary>
        private void SetValue(Parameter inRvtParameter, string inValue, BRIVAVIAProperty inBrivaviaProperty)
        {
            using (var wf = new FHWorkflow("SetValue", true))
            {
                FHLog.LogMessage("Set Parameter Value", new FHParameter("Name", inBrivaviaProperty.Name), new FHParameter("GUID", inBrivaviaProperty.Guid),
                  new FHParameter("ParameterType", inRvtParameter.Definition.ParameterType.ToString()), 
                  new FHParameter("Value", inValue));



                // PAs de valeurs
                if (string.IsNullOrEmpty(inValue))
                {
                    // An empty value leaves the parameter untouched, even one that was just
                    // created.
                    return;
                }


                switch (inRvtParameter.StorageType)
                {
                    case StorageType.String:
                        FHLog.LogMessage("Storage Type String");
                        // Strings are stored exactly as given.
                        inRvtParameter.Set(inValue);
                        break;
                    case StorageType.Double:
                        double val = 0;



                        if (!string.IsNullOrEmpty(inValue))
                        {
                            // Commas are turned into dots before parsing, so 0,035 is passed on as
                            // 0.035.
                            inValue = inValue.Replace(',', '.');
                            FHLog.LogMessage("Replaced ',' by '.', now value is", new FHParameter("Value", inValue));
                        }
                        FHException.ThrowIfFalse(FHDouble.FromString(inValue, out val),
                            "Cannot parse value as double", new FHParameter("Value", inValue)
                            );

                        double realValue = val;

                        // Heat transfer coefficients, conductivities and lengths are converted
                        // from W/(m²·K), W/(m·K) and millimetres. Any other double parameter gets
                        // the parsed number unchanged.
                        if(inRvtParameter.Definition.ParameterType == ParameterType.HVACCoefficientOfHeatTransfer)
                        {
                            realValue = UnitUtils.ConvertToInternalUnits(val, UnitTypeId.WattsPerSquareMeterKelvin);
                        }
                        else if (inRvtParameter.Definition.ParameterType == ParameterType.HVACThermalConductivity)
                        {
                            realValue = UnitUtils.ConvertToInternalUnits(val, UnitTypeId.WattsPerMeterKelvin);
                        }
                        else if (inRvtParameter.Definition.ParameterType == ParameterType.Length)
                        {
                            // For example, 200 mm becomes 200 / 304.8 ≈ 0.656 internal units.
                            realValue = UnitUtils.ConvertToInternalUnits(val, UnitTypeId.Millimeters);
                        }






                        FHLog.LogMessage("Storage Type Double", new FHParameter("InternalValue", realValue.ToString()));
                        inRvtParameter.Set(realValue);
                        break;
                    case StorageType.Integer:
                        int valI = 0;

                        // Integers are parsed with int.TryParse and no comma replacement, so a
                        // value such as 1,5 throws.
                        FHException.ThrowIfFalse(int.TryParse(inValue, out valI),
                             "Cannot parse value as int", new FHParameter("Value", inValue)
                             );

                        FHLog.LogMessage("Storage Type Integer");
                        inRvtParameter.Set(valI);
                        break;
                    default:
                        FHLog.LogMessage("Storage Type Default");
                        // Other storage types receive the raw string.
                        inRvtParameter.Set(inValue);
                        break;
                }
            }
        }
    }
}
