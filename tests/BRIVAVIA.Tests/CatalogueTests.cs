/*
 * Runs the add-in's managers against the catalogue that the local BackEnd.exe process serves from
 * the data folder. It checks the shared-parameter file written from the served properties and the
 * kinds with their logos. It also checks the solutions built per kind, with copies per external
 * parement or joist height, and the type names and thicknesses derived from them. The rest covers
 * the new-version message and what happens when no back end answers. Managers are built or
 * initialised inside each test, so they read the back-end address held in the session's settings
 * at that moment. Tests that move the address or start their own back end restore the session's
 * address, the static lists and the managers in finally blocks.
 */
using ElmeBex.IO;
using ElmeBex.UI.Forms;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using static BRIVAVIA.BRIVAVIASolution;

namespace BRIVAVIA.Tests
{
    /// <summary>Issue 5: the managers on the catalogue served by the back-end stand-in.</summary>
    [Collection("addin")]
    public class CatalogueTests
    {
        /// <summary>
        /// Key of the joist-height property, which the add-in adds to the served ones and which the
        /// intermediate-floor copies are split on.
        /// </summary>
        private const string Height = BRIVAVIAProperty.sIntermediarFloorOssatureHeight;
        private readonly AddinSession mSession;
        public CatalogueTests(AddinSession inSession) { mSession = inSession; }

        [Fact]
        public void PropertyManagerWritesTheServedDictionaryAsSharedParameters()
        {
            // Initialised again here so the file under test comes from this call, not only from
            // session start.
            BRIVAVIAPropertyManager.Get().Initialise();

            string file = BRIVAVIAPropertyManager.Get().RvtSharedParameterFilePath;
            Assert.Equal(Path.Combine(FHPath.ApplicationDataFolderPath(), "BRIVAVIA_SharedParameterFileName.txt"), file);
            // The file is read as UTF-16 (Encoding.Unicode). Only PARAM lines are compared, and
            // the second tab-separated field of each is the property key.
            List<string> lines = File.ReadAllLines(file, Encoding.Unicode).Where(l => l.StartsWith("PARAM\t")).ToList();
            var served = JArray.Parse(File.ReadAllText(Path.Combine(AddinSession.sFolder, "data", "properties.json")));
            // The served properties and the joist height the add-in adds; its "#" properties are left out.
            Assert.Equal(served.Select(p => (string)p["Guid"]).Concat(new[] { Height }), lines.Select(l => l.Split('\t')[1]));
            // One served property must appear with its full tab-separated line, and the joist
            // height must appear as LENGTH with an empty description.
            Assert.Contains("PARAM\tD2EEA4D8-0289-40EF-B402-BD53246EDB9F\tRésistance au feu\tTEXT\t\t1\t1\tDegré de résistance au feu REI\t1", lines);
            Assert.Contains("PARAM\t" + Height + "\tHauteur des solives\tLENGTH\t\t1\t1\t\t1", lines);
        }

        [Fact]
        public void ParoisManagerRemapsTable1AndGivesEachKindItsLogo()
        {
            // CurrentParois is rebuilt from the served list. The test expects exactly seven kinds
            // keyed by ID, each with a logo file that exists under img in the resources folder.
            BRIVAVIAParoisManager.Get().Initialise();

            var logos = BRIVAVIAParoisManager.Get().CurrentParois.ToDictionary(p => p.ID, p => p.LogoFileName);
            Assert.Equal(new Dictionary<string, string>
            {
                ["id_external_walls"] = "brivavia_murs_ext.png",
                ["id_internal_structural_walls"] = "brivavia_murs_porteurs_int.png",
                ["id_base_floors"] = "brivavia_planchers_bas.png",
                ["id_intermediate_floors"] = "brivavia_planchers_interm.png",
                ["id_roofs"] = "brivavia_toitures.png",
                ["id_structural_wood_materials"] = "brivavia_structural_wood_materials_cmd.png", // served with its logo
                ["id_panels_materials"] = "brivavia_panels_materials_cmd.png",
            }, logos);
            Assert.All(logos.Values, logo => Assert.True(File.Exists(Path.Combine(FHPath.ApplicationResourcesFolderPath(), "img", logo)), logo));
        }

        [Fact]
        public void ExternalWallsKeepEachSolutionAndAddOneCopyPerCompatibleParement()
        {
            // Fills AllSolutions for external walls. Each served solution is kept and then copied
            // once for each external parement that fits it.
            new BRIVAVIASolutionsManager(BRIVAVIAParoisManager.sExteriorWallID);

            // Parements 3 and 4 are for "Mur 7" only; MEX-02 names 1, 2 and 7, and 7 is for "Mur 1" only;
            // MEX-03 names 3 and 4.
            Assert.Equal("MEX-01 MEX-01+0 MEX-01+1 MEX-01+2 MEX-01+5 MEX-01+6 MEX-01+7 MEX-01+8 MEX-01+9 MEX-02 MEX-02+1 MEX-02+2 MEX-03 MEX-03+3 MEX-03+4",
                string.Join(" ", BRIVAVIASolutionsManager.AllSolutions.Select(Key)));
            // Key writes "+" and the parement's index in AllExternalParements, so MEX-01+5 is
            // MEX-01 with the parement at index 5. Every copy keeps the exterior-wall
            // configuration.
            Assert.All(BRIVAVIASolutionsManager.AllSolutions, s => Assert.Equal("id_external_walls Wall Exterior", s.ParoisId + " " + Describe(s.RvtConfiguration)));
        }

        [Fact]
        public void IntermediateFloorsGiveOneCopyPerJoistHeight()
        {
            // For intermediate floors each served solution becomes one copy per joist height.
            new BRIVAVIASolutionsManager(BRIVAVIAParoisManager.sIntermediarFloorID);

            var solutions = BRIVAVIASolutionsManager.AllSolutions;
            // PI-03 has no heights of its own in hauteurs_solives_pi.txt: kept as served.
            Assert.Equal("PI-01@220 PI-01@240 PI-02@220 PI-02@240 PI-02@260 PI-03@220", string.Join(" ", solutions.Select(Key)));
            // Asks the back end directly for the same kind, so each copy can be compared with the
            // solution it came from.
            var served = BRIVAVIABackEndManager.RequestSolutions(BRIVAVIAParoisManager.sIntermediarFloorID);
            foreach (var copy in solutions.Where(s => s.Id != "PI-03"))
            {
                // A copy keeps the served properties other than the joist height, in their order,
                // and appends its own height last; for example PI-01@220 ends with the height 220.
                var others = served.Single(s => s.Id == copy.Id).Properties.Where(p => p.Key != Height);
                Assert.Equal(others.Concat(new[] { new KeyValuePair<string, string>(Height, copy.GetPropertyValue(Height)) }), copy.Properties);
            }
        }

        /// <summary>
        /// Each kind maps to its configuration class. For id_panels_materials Describe falls back
        /// to the class name, so the expected value is the base RevitConfiguration.
        /// </summary>
        [Theory]
        [InlineData("id_internal_structural_walls", "Wall Interior")]
        [InlineData("id_base_floors", "Base floor")]
        [InlineData("id_intermediate_floors", "Floor")]
        [InlineData("id_roofs", "Roof")]
        [InlineData("id_panels_materials", "RevitConfiguration")]
        public void EachKindGetsItsRevitConfiguration(string inParoiId, string inExpected)
        {
            new BRIVAVIASolutionsManager(inParoiId);

            Assert.NotEmpty(BRIVAVIASolutionsManager.AllSolutions);
            Assert.All(BRIVAVIASolutionsManager.AllSolutions, s => Assert.Equal(inExpected, Describe(s.RvtConfiguration)));
        }

        /// <summary>
        /// Arguments: kind, solution key, the expected GetTypeName result, the total thickness and
        /// GetInternalOssatureThickness, all as text.
        /// </summary>
        [Theory]
        [InlineData("id_external_walls", "MEX-01", "MOB 145 - doublage sur contre-ossature - 2 BA13 - REI 30 min - 42 dB - 3.70 m².K/W - 218 mm", "218", "37")]
        // "Mur 3" adds 10 mm; the parement adds its thickness and its name; "1 BA 18" is read without spaces.
        [InlineData("id_external_walls", "MEX-02+1", "MOB 145 double voile - contre-cloison isolée 45 - 1 BA 18 - REI 60 min - 48 dB - 5.03 m².K/W - 250 mm - Aspect lames bois - Selon NF DTU 41.2 - Lames verticales (22)", "250", "45")]
        // The exterior insulation counts.
        [InlineData("id_external_walls", "MEX-03+3", "MOB 120 + ITE 100 enduit - 1 BA13 - REI 30 min - 45 dB - 5.78 m².K/W - 288 mm - Aspects enduits - ETICS (10)", "288", "35")]
        // The floor's acoustic property; the joist height counts.
        [InlineData("id_base_floors", "PB-01@220", "Plancher bas sur vide sanitaire - solives 220 - 1 BA13 - REI 30 min - 45 dB - 5.20 m².K/W - 443 mm", "443", "0")]
        // No thermal resistance: its part is left out.
        [InlineData("id_intermediate_floors", "PI-01@240", "Plancher solives bois - 1 BA 18 - REI 30 min - 52 dB - 368 mm", "368", "0")]
        public void ServedSolutionsGiveTheirTypeNameAndThicknesses(string inParoiId, string inKey, string inTypeName, string inThickness, string inOssature)
        {
            // Building the manager refreshes AllSolutions for this kind; Single then requires
            // exactly one solution with the given key.
            new BRIVAVIASolutionsManager(inParoiId);

            BRIVAVIASolution solution = BRIVAVIASolutionsManager.AllSolutions.Single(s => Key(s) == inKey);
            Assert.Equal(inTypeName, solution.GetTypeName());
            Assert.Equal(inThickness, solution.GetThickness());
            Assert.Equal(inOssature, solution.GetInternalOssatureThickness());
        }

        [Fact]
        public void ManageNewVersionTellsOnlyOfANewerServedVersion()
        {
            // The assembly version is what the served version is compared with and what the
            // message quotes as installed.
            Version running = typeof(BRIVAVIAApplication).Assembly.GetName().Version;
            Assert.Empty(ShownMessages(BRIVAVIABackEndManager.ManageNewVersion)); // the stand-in serves the running version

            Version newer = new Version(running.Major + 1, 0, 0, 0);
            string data = Path.Combine(Path.GetTempPath(), "BRIVAVIA.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            // Copies the served data and then replaces only version.json, so the second process
            // serves the same catalogue with a newer version.
            foreach (string file in Directory.GetFiles(Path.Combine(AddinSession.sFolder, "data")))
                File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(data, "version.json"), "{ \"Version\": \"" + newer + "\" }");
            // A second process on its own port, so the session's back end keeps serving the other
            // tests unchanged.
            int port = FreePort();
            Process backEnd = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AddinSession.sFolder, "BackEnd.exe") + "\" " + port + " \"" + data + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                string url = "http://127.0.0.1:" + port + "/";
                for (int i = 0; i < 100 && !Answers(url + "version"); i++)
                    Thread.Sleep(100);
                // The address is read from settings when ManageNewVersion runs, so switching it
                // here points the check at the new process.
                mSession.App.Settings.SetSetting("BackEndUrl", url);

                Assert.Equal(new[] { "Une nouvelle version (" + newer + ") est disponible. Version installée : " + running + "." },
                    ShownMessages(BRIVAVIABackEndManager.ManageNewVersion));
            }
            finally
            {
                // The address, the process and the copied data are restored or removed even when
                // an assertion fails.
                mSession.App.Settings.SetSetting("BackEndUrl", mSession.BackEndUrl);
                backEnd.Kill();
                Directory.Delete(data, true);
            }
        }

        [Theory]
        [InlineData(true)]  // nothing listens at the address
        [InlineData(false)] // no address set
        public void WithTheBackEndDownTheManagersGiveEmptyLists(bool inAddressSet)
        {
            // The session's parement list is saved so the finally block can put it back after this
            // test empties it.
            var parements = BRIVAVIAExternalParementsManager.AllExternalParements;
            try
            {
                // With true the address names a free port where nothing listens; with false it is
                // empty. Both must give empty results instead of exceptions.
                mSession.App.Settings.SetSetting("BackEndUrl", inAddressSet ? "http://127.0.0.1:" + FreePort() + "/" : "");
                BRIVAVIAExternalParementsManager.AllExternalParements = null; // loaded once per process

                BRIVAVIAPropertyManager.Get().Initialise();
                BRIVAVIAParoisManager.Get().Initialise();
                new BRIVAVIASolutionsManager(BRIVAVIAParoisManager.sExteriorWallID);

                // Only properties the add-in adds itself may remain: those IsBRIVAVIAFakeProperty
                // reports and the joist height.
                Assert.All(BRIVAVIAPropertyManager.Get().CurrentDictionnary, p => Assert.True(p.IsBRIVAVIAFakeProperty() || p.Guid == Height, p.Guid));
                Assert.Empty(BRIVAVIAParoisManager.Get().CurrentParois);
                Assert.Empty(BRIVAVIAExternalParementsManager.AllExternalParements);
                Assert.Empty(BRIVAVIASolutionsManager.AllSolutions);
                Assert.Empty(ShownMessages(BRIVAVIABackEndManager.ManageNewVersion));
            }
            finally
            {
                // Re-initialising after restoring the address reloads the properties and kinds for
                // the following tests.
                mSession.App.Settings.SetSetting("BackEndUrl", mSession.BackEndUrl);
                BRIVAVIAExternalParementsManager.AllExternalParements = parements;
                BRIVAVIAPropertyManager.Get().Initialise();
                BRIVAVIAParoisManager.Get().Initialise();
            }
        }

        /// <summary>Id, "+index" of its external parement in the served list, "@joist height".</summary>
        private static string Key(BRIVAVIASolution inSolution)
        {
            // A solution with no parement and no height keys as its Id alone, as MEX-01, while a
            // copy at 220 becomes PI-01@220.
            string height = inSolution.GetPropertyValue(Height);
            return inSolution.Id
                + (inSolution.ExternalParement == null ? "" : "+" + BRIVAVIAExternalParementsManager.AllExternalParements.IndexOf(inSolution.ExternalParement))
                + (height == "" ? "" : "@" + height);
        }

        private static string Describe(RevitConfiguration inConfiguration)
        {
            // Walls give their WallFunction, floors whether IsBaseFloors is set and roofs a fixed
            // word; any other configuration gives its class name, and a null one gives null.
            if (inConfiguration is RevitWallConfiguration wall)
                return "Wall " + wall.WallFunction;
            if (inConfiguration is RevitFloorConfiguration floor)
                return floor.IsBaseFloors ? "Base floor" : "Floor";
            return inConfiguration is RevitRoofConfiguration ? "Roof" : inConfiguration?.GetType().Name;
        }

        /// <summary>Runs inAction; closes each FHUIMessageBox it shows (modal) and returns their texts.</summary>
        private static List<string> ShownMessages(Action inAction)
        {
            var shown = new List<string>();
            // A Windows Forms timer ticks through the message loop that a modal box keeps running.
            // Every 200 ms while inAction waits on a box, the tick reads the box's text and closes
            // it, and disposing the timer stops it.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in System.Windows.Forms.Application.OpenForms.OfType<FHUIMessageBox>().ToList())
                    {
                        // Single requires the box to hold exactly one control named label_Content.
                        shown.Add(box.Controls.Find("label_Content", true).Single().Text);
                        box.Close();
                    }
                };
                timer.Start();
                inAction();
            }
            return shown;
        }

        private static int FreePort()
        {
            // The same probe as AddinSession: a port that is free when checked and then released
            // for the new process to bind.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static bool Answers(string inUrl)
        {
            // Any reply counts as up; a WebException means the process is not listening yet.
            try { new WebClient().DownloadString(inUrl); return true; }
            catch (WebException) { return false; }
        }
    }
}
