using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static BRIVAVIA.BRIVAVIAProperty;

namespace BRIVAVIA.Tests
{
    /// <summary>
    /// The import of a solution (BRIVAVIADocument.ApplySolution, as TaskApplySolution calls it) into
    /// a freshly opened sample project, and the preview's tooltip. Solutions come from the back-end
    /// stand-in through BRIVAVIASolutionsManager, as the configurator gets them.
    /// </summary>
    [Collection("addin")]
    public class ImportTests
    {
        private readonly AddinSession mSession;
        public ImportTests(AddinSession inSession) { mSession = inSession; }

        private Document OpenProject()
            => mSession.UI.Application.OpenDocumentFile(Path.Combine(AddinSession.sFolder, "samples", "Projet.rvt.xml"));

        /// <summary>The solution of a paroi kind with this Id, bare or with the external parement whose name starts so.</summary>
        private static BRIVAVIASolution Solution(string inParoi, string inId, string inParement = null)
        {
            new BRIVAVIASolutionsManager(inParoi);
            return BRIVAVIASolutionsManager.AllSolutions.Single(s => s.Id == inId
                && (inParement == null ? s.ExternalParement == null : s.ExternalParement?.Name.StartsWith(inParement) == true));
        }

        private static HostObjAttributes NewType(Document inDoc, BRIVAVIASolution inSolution)
            => new FilteredElementCollector(inDoc).OfClass(typeof(HostObjAttributes)).Cast<HostObjAttributes>().Single(t => t.Name == inSolution.GetTypeName());

        /// <summary>"function thickness-in-mm material" per layer, exterior first; "-" for no material.</summary>
        private static string[] Layers(Document inDoc, HostObjAttributes inType)
            => inType.GetCompoundStructure().GetLayers().Select(l => l.Function + " " + Math.Round(l.Width * 304.8, 6).ToString(CultureInfo.InvariantCulture)
                + " " + (inDoc.GetElement(l.MaterialId)?.Name ?? "-")).ToArray();

        private static string Isolant(double inConductivity) => "CBC_Isolant-" + inConductivity.ToString("N3") + "W/(m.K)";

        private static Parameter Shared(Element inType, string inGuid) => inType.Parameters.Single(p => p.IsShared && p.GUID == new Guid(inGuid));

        private static string[] Elements(Document inDoc)
            => new FilteredElementCollector(inDoc).Select(e => e.Id + " " + e.GetType().Name + " " + e.Name).ToArray();

        [Fact]
        public void ExternalWallSolutionBecomesAWallTypeWithLayersMaterialsAndParameters()
        {
            Document doc = OpenProject();
            BRIVAVIASolution sol = Solution("id_external_walls", "MEX-02", "Aspects panneaux");
            sol.IsChecked = true;

            new BRIVAVIADocument(doc).ApplySolution(sol);

            var type = (WallType)NewType(doc, sol);
            Assert.Equal("MOB 145 double voile - contre-cloison isolée 45 - 1 BA 18 - REI 60 min - 48 dB - 5.03 m².K/W - 236 mm - Aspects panneaux (CP, HPL, Fibres bois, Fibres ciments) (8)", type.Name);
            Assert.Equal(WallFunction.Exterior, type.Function);
            Assert.False(sol.IsChecked);
            // Structure insulation: 145 mm over the wall's 5.03 m².K/W less the inner insulation's 45 mm / 0.032 gives 0.040 W/(m.K).
            // The 63 mm interior lining is the inner insulation and the BA18, with no filler left.
            Assert.Equal(new[] {
                "Substrate 8 Aspects panneaux",
                "Structure 10 CBC Voile Travaillant",
                "Structure 145 " + Isolant(0.040),
                "Membrane 0 Membrane pare-vapeur",
                "Structure 45 " + Isolant(0.032),
                "Substrate 18 CBC_BA18" }, Layers(doc, type));
            CompoundStructure structure = type.GetCompoundStructure();
            Assert.Equal(1, structure.GetNumberOfShellLayers(ShellLayerType.Exterior));
            // The interior shell runs from the vapour barrier to the inside face.
            Assert.Equal(3, structure.GetNumberOfShellLayers(ShellLayerType.Interior));
            // The copied material carries a thermal asset of its own, at that conductivity (internal units: per foot).
            var isolant = (Material)doc.GetElement(structure.GetLayers()[2].MaterialId);
            Assert.Equal(0.0400138 / 0.3048, ((PropertySetElement)doc.GetElement(isolant.ThermalAssetId)).GetThermalAsset().ThermalConductivity, 6);

            Assert.Equal("1 BA 18", Shared(type, sInternalParementProperty).AsString());
            Assert.Equal(145 / 304.8, Shared(type, sIsolantThicknessProperty).AsDouble(), 9);
            Assert.Equal(0.035 / 0.3048, Shared(type, sIsolantThermicConductivity).AsDouble(), 9);
            Assert.Equal(48, Shared(type, sAcousticAffaiblissementProperty).AsDouble(), 9);
            const string url = "https://catalogue.example/fiches/MEX-02";
            Assert.Equal(url, Shared(type, sSolutionURLProperty).AsString());
            Assert.Equal(url, type.Parameters.Single(p => (p.Definition as InternalDefinition)?.BuiltInParameter == BuiltInParameter.ALL_MODEL_URL).AsString());
        }

        [Fact]
        public void FloorAndRoofSolutionsGetTheirTypeLayersAndParameters()
        {
            Document doc = OpenProject();
            BRIVAVIASolution floor = Solution("id_base_floors", "PB-02"), roof = Solution("id_roofs", "TO-02");
            var brivaviaDoc = new BRIVAVIADocument(doc);
            brivaviaDoc.ApplySolution(floor);
            // Most of the roof's parameters are bound already (to floors): roofs join their binding.
            brivaviaDoc.ApplySolution(roof);

            void Check(BRIVAVIASolution inSolution, Type inClass, int inInteriorShells, string inLengthGuid, double inLengthMm, params string[] inLayers)
            {
                HostObjAttributes type = NewType(doc, inSolution);
                Assert.IsType(inClass, type);
                Assert.Equal(inLayers, Layers(doc, type));
                Assert.Equal(inInteriorShells, type.GetCompoundStructure().GetNumberOfShellLayers(ShellLayerType.Interior));
                Assert.Equal(0, type.GetCompoundStructure().GetNumberOfShellLayers(ShellLayerType.Exterior));
                Assert.Equal("REI 30", Shared(type, sFireResistanceProperty).AsString());
                Assert.Equal(inLengthMm / 304.8, Shared(type, inLengthGuid).AsDouble(), 9);
            }
            // 240 mm of insulation at 240 / 7.10 / 1000 W/(m.K), the joists (no material), one BA13 sheet.
            Check(floor, typeof(FloorType), 1, sIntermediarFloorOssatureHeight, 240,
                "Structure 240 " + Isolant(0.034), "Structure 240 -", "Finish1 13 CBC_BA13");
            // 160 mm of insulation at 160 / 4.40 / 1000 W/(m.K), 100 mm between rafters, two BA13 sheets.
            Check(roof, typeof(RoofType), 2, "179B80D3-19B7-40A9-BC40-0AC558844348", 100,
                "Structure 160 " + Isolant(0.036), "Structure 100 CBC_Isolant", "Finish1 13 CBC_BA13", "Finish2 13 CBC_BA13");
        }

        [Fact]
        public void AnIntegerParameterIsSetAndAnUnreadableValueIsSkippedWithoutStoppingTheImport()
        {
            // The catalogue serves no INTEGER property: one is added to the dictionary and written to
            // the shared-parameter file by the manager's own writer, as Initialise writes them.
            BRIVAVIAPropertyManager manager = BRIVAVIAPropertyManager.Get();
            MethodInfo write = typeof(BRIVAVIAPropertyManager).GetMethod("WriteSharedParameterFile", BindingFlags.Instance | BindingFlags.NonPublic);
            var sheets = new BRIVAVIAProperty { Guid = "5B1E7C2A-0F4D-4C1B-9E55-2D7A61C3B0A4", Name = "Nombre de plaques", ParameterType = "INTEGER" };
            manager.CurrentDictionnary.Add(sheets);
            try
            {
                write.Invoke(manager, new object[] { manager.CurrentDictionnary });
                Document doc = OpenProject();
                BRIVAVIASolution sol = Solution("id_external_walls", "MEX-01").Copy();
                sol.Properties = new[] { new KeyValuePair<string, string>(sIsolantThermicConductivity, "n/a") }
                    .Concat(sol.Properties).Append(new KeyValuePair<string, string>(sheets.Guid, "2")).ToArray();

                new BRIVAVIADocument(doc).ApplySolution(sol);

                HostObjAttributes type = NewType(doc, sol);
                Assert.Equal(2, Shared(type, sheets.Guid).AsInteger());
                Assert.Null(Shared(type, sIsolantThermicConductivity).AsString());
                Assert.Equal(0, Shared(type, sIsolantThermicConductivity).AsDouble());
                Assert.Equal("REI 30", Shared(type, sFireResistanceProperty).AsString());
                // The layers are written too: six, and no exterior shell without a parement (the duplicated type had one).
                Assert.Equal(6, type.GetCompoundStructure().GetLayers().Count);
                Assert.Equal(0, type.GetCompoundStructure().GetNumberOfShellLayers(ShellLayerType.Exterior));
            }
            finally
            {
                manager.CurrentDictionnary.Remove(sheets);
                write.Invoke(manager, new object[] { manager.CurrentDictionnary });
            }
        }

        [Fact]
        public void ImportingTheSameSolutionAgainCreatesNothingAndSaysSo()
        {
            Document doc = OpenProject();
            BRIVAVIASolution sol = Solution("id_external_walls", "MEX-01");
            var brivaviaDoc = new BRIVAVIADocument(doc);
            brivaviaDoc.ApplySolution(sol);
            string[] before = Elements(doc);

            string message = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (box == null) return;
                    timer.Stop();
                    try { message = box.Controls.Find("label_Content", true).Single().Text; }
                    catch (Exception ex) { message = ex.ToString(); }
                    box.Close();
                };
                timer.Start();
                brivaviaDoc.ApplySolution(sol);
            }

            Assert.Equal("La solution existe déja dans le document", message);
            Assert.Equal(before, Elements(doc));
        }

        [Fact]
        public void AFailureInsideTheTransactionLeavesTheDocumentUnchanged()
        {
            Document doc = OpenProject();
            BRIVAVIASolution sol = Solution("id_external_walls", "MEX-01", "Aspect spécifique");
            sol.IsChecked = true;
            // An interior wall type already has the solution's name: the check for an existing
            // exterior type passes it by, the materials are copied, then Revit refuses the name.
            using (var tr = new Transaction(doc, "Setup"))
            {
                tr.Start();
                new FilteredElementCollector(doc).OfClass(typeof(WallType)).Cast<WallType>().Single(t => t.Name == "Cloison 72/48").Duplicate(sol.GetTypeName());
                tr.Commit();
            }
            string[] before = Elements(doc);

            Assert.ThrowsAny<Exception>(() => new BRIVAVIADocument(doc).ApplySolution(sol));

            Assert.Equal(before, Elements(doc));
            Assert.True(sol.IsChecked);
        }

        [Fact]
        public void AMaterialAlreadyInTheDocumentIsNotCopiedAgain()
        {
            Document doc = OpenProject();
            BRIVAVIASolution first = Solution("id_external_walls", "MEX-01", "Aspect lames bois - Selon NF DTU 41.2 - Lames horizontales");
            BRIVAVIASolution second = Solution("id_external_walls", "MEX-01", "Aspect spécifique");
            var brivaviaDoc = new BRIVAVIADocument(doc);

            brivaviaDoc.ApplySolution(first);
            brivaviaDoc.ApplySolution(second);

            string[] materials = new FilteredElementCollector(doc).OfClass(typeof(Material)).Select(m => m.Name).ToArray();
            Assert.Equal(materials.Distinct(), materials);
            // Behind their external parements, both walls are made of the same materials.
            IEnumerable<int> Behind(BRIVAVIASolution s) => NewType(doc, s).GetCompoundStructure().GetLayers().Skip(1).Select(l => l.MaterialId.IntegerValue);
            Assert.Equal(Behind(first), Behind(second));
        }

        [Fact]
        public void TwoLayersNeedingTheSameMaterialShareOneCopy()
        {
            Document doc = OpenProject();
            BRIVAVIASolution sol = Solution("id_external_walls", "MEX-02");
            // At 0.0378 the inner insulation and the structure insulation both round to 0.038 W/(m.K).
            sol.Properties = sol.Properties.Select(kv => kv.Key == sInteriorIsolantThermicConductivity ? new KeyValuePair<string, string>(kv.Key, "0.0378") : kv).ToArray();

            new BRIVAVIADocument(doc).ApplySolution(sol);

            string[] layers = Layers(doc, NewType(doc, sol));
            Assert.Equal("Structure 145 " + Isolant(0.038), layers[1]);
            Assert.Equal("Structure 45 " + Isolant(0.038), layers[3]);
        }

        [Fact]
        public void TooltipNamesTheLayerAtTheMouseHeight()
        {
            // Mouse at a depth in mm into a build-up drawn over the preview's band.
            string At(BRIVAVIASolution s, double inMm, double inTotalMm) => BRIVAVIASolutionPreviewManager.GetTooltip(
                (BRIVAVIAPreviewConfig.sStartY + inMm * BRIVAVIAPreviewConfig.sSolutionHeight / inTotalMm) / BRIVAVIAPreviewConfig.sImgHeight, s);

            // Wall, inside face on top: parement 26, contre-ossature 37, pare-vapeur 6, isolant 145,
            // voile 12, pare-pluie 6, tasseaux 15, bardage 16, parement extérieur 22 = 285 mm.
            BRIVAVIASolution wall = Solution("id_external_walls", "MEX-01", "Aspect lames bois - Selon NF DTU 41.2 - Lames horizontales");
            Assert.Equal("", At(wall, -5, 285));
            Assert.Equal("Parement intérieur 26 mm (2 BA13)", At(wall, 26, 285));
            Assert.Equal("Contre-ossature intérieure 37 mm", At(wall, 27, 285));
            Assert.Equal("Isolant 145 mm", At(wall, 150, 285));
            Assert.Equal("Parement exterieur 22mm (Aspect lames bois - Selon NF DTU 41.2 - Lames horizontales)", At(wall, 280, 285));
            Assert.Equal("", At(wall, 290, 285));
            // Floor: chape 30, panneau 20, solives 240, isolant 60, isolant structure 240, parement 13 = 603 mm.
            BRIVAVIASolution floor = Solution("id_base_floors", "PB-02");
            Assert.Equal("Chape", At(floor, 10, 603));
            Assert.Equal("Solives", At(floor, 200, 603));
            Assert.Equal("Isolant 240 mm", At(floor, 400, 603));
            Assert.Equal("Parement intérieur 13 mm (1 BA13)", At(floor, 600, 603));
            // Roof: isolant 200, isolant between rafters 60, parement 13 = 273 mm.
            BRIVAVIASolution roof = Solution("id_roofs", "TO-01");
            Assert.Equal("Isolation intérieure 200 mm", At(roof, 100, 273));
            Assert.Equal("Isolation intérieure 60 mm", At(roof, 230, 273));
            Assert.Equal("Parement intérieur 13 mm (1 BA13)", At(roof, 270, 273));
        }
    }
}
