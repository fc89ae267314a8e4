/*
 * Checks the started add-in in four areas: the catalogue command's result and log when no URL
 * opener is found, the external-wall search groups and their icon files, the filtering of search
 * properties read from murs_interieurs.xml, and the columns offered for a solution. Each check
 * turns objects into one-line strings through the Describe overloads and compares whole lists, so
 * a change in any formatted field shows as a differing string. Tests that change PATH, a shipped
 * XML file or the checked columns put them back in finally blocks, because the session and the
 * add-in's static state outlive each test.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ElmeBex.IO;
using ElmeBex.Quality;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;
using static BRIVAVIA.BRIVAVIAConfiguration;

namespace BRIVAVIA.Tests
{
    /// <summary>Issue 4: the add-in's command, search groups and columns.</summary>
    [Collection("addin")]
    public class AddinTests
    {
        private readonly AddinSession mSession;
        public AddinTests(AddinSession inSession) { mSession = inSession; }

        [Fact(Skip = "Mono 6.8 (Debian 12) never hands Process.Start(url) to xdg-open (mono/mono#19836, fixed in Mono 6.12)")]
        public void OpenCBCOpensTheCatalogueAddress()
        {
            // Puts the stubs folder first on PATH so an opener found there is used, then expects
            // the file named by XDG_OPEN_RECORD to hold exactly one line, the catalogue address.
            string record = Path.GetTempFileName();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Five Parent steps climb from the test output folder to the folder that holds stubs.
            string stubs = new DirectoryInfo(AddinSession.sFolder).Parent.Parent.Parent.Parent.Parent.FullName + "/stubs";
            try
            {
                Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
                Environment.SetEnvironmentVariable("XDG_OPEN_RECORD", record);
                Assert.Equal(Result.Succeeded, RunOpenCBC());
                Assert.Equal(new[] { "https://www.building-library.example/" }, File.ReadAllLines(record));
            }
            finally
            {
                // PATH and the record variable are restored even when an assertion fails, since
                // the process environment is shared with the following tests.
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("XDG_OPEN_RECORD", null);
                File.Delete(record);
            }
        }

        [Fact]
        public void OpenCBCFailsAndLogsWithoutAnOpener()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            // The log's text before the run is kept so that only what this command appends is
            // checked.
            string before = File.ReadAllText(FHLog.CurrentLogFile);
            try
            {
                Environment.SetEnvironmentVariable("PATH", Path.GetTempPath()); // no URL opener there
                // With no opener on PATH, the command returns Failed rather than letting the
                // exception escape.
                Assert.Equal(Result.Failed, RunOpenCBC());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // Substring relies on the log only growing during the command. The three checks find
            // the user action, the system exception and the method that raised it.
            string logged = File.ReadAllText(FHLog.CurrentLogFile).Substring(before.Length);
            Assert.Contains("User Action : RevitCommand.Execute : CBC", logged);
            Assert.Contains("System Exception : ", logged);
            Assert.Contains("BRIVAVIAOpenCBCCommand.FHExecute", logged);
        }

        [Fact]
        public void ExternalWallsSearchGroups()
        {
            // The groups come from the configuration loaded when the session started.
            var groups = BRIVAVIAConfiguration.Get().GetParametersGroup(BRIVAVIAParoisManager.sExteriorWallID);

            // Each line is Describe(group). For example, "Range A589796E Up  2 exclusive f0.05" is
            // a Range parameter with Id A589796E and name Up. Its unit is empty, which leaves the
            // double space, then come precision 2, IsExclusive and frequency 0.05.
            Assert.Equal(new[]
            {
                "Familles | families: CheckBoxList #FAMILY_ Solutions  -1",
                "Parements Intérieurs | internal_parement: CheckBoxTreeView C2131721 Parement intérieur  -1 [1=1 plaque, 2=2 plaques]",
                "Parements Extérieurs | external_parement: CheckBoxList #PAREMEN Parement extérieur  -1; Range #PAREMEN Epaisseur du parement mm 0 f5",
                "Feu - | feu: Range D2EEA4D8 Résistance au feu REI min 0 f30 fixed",
                "Acoustique - | acoustic: Range BD3E2AF0 Affaiblissement Rw+C dB 0 f5",
                "Thermique | thermic: Range A589796E Up  2 exclusive f0.05; Range 064409E0 R  1 exclusive f0.5",
                "Epaisseurs - | solives_height: Range 978E0702 Isolant dans l'ossature mm 0 f10; CheckBoxCB F0787127 Isolant extérieur mm -1",
            }, groups.Select(Describe));
            foreach (var group in groups)
            {
                // The active icon is the group's icon with .png replaced by _active.png. Both
                // files must exist under the resources folder, with backslashes turned into
                // slashes for this file system.
                Assert.Equal(group.Icon.Replace(".png", "_active.png"), group.ActiveFiltersIcon);
                foreach (string icon in new[] { group.Icon, group.ActiveFiltersIcon })
                    Assert.True(File.Exists(Path.Combine(FHPath.ApplicationResourcesFolderPath(), icon.Replace('\\', '/'))), icon);
            }
        }

        [Fact]
        public void SearchPropertiesWithoutIdOrKnownTypeAreSkipped()
        {
            // The shipped file is kept as raw bytes and written back in finally, so later tests
            // read it unchanged.
            string file = Path.Combine(FHPath.ApplicationResourcesFolderPath(), "xml", "murs_interieurs.xml");
            byte[] shipped = File.ReadAllBytes(file);
            try
            {
                // Only the first property has both an Id and a type the reader knows. The others
                // name an unknown type, lack an Id or a type, or are a Range without its settings,
                // and all of them must be dropped.
                File.WriteAllText(file, "<Root><SearchGroups><SearchGroup Name=\"Autre\">"
                    + "<SearchProperty Id=\"A\"><Type>CheckBoxCB</Type><Name>kept</Name></SearchProperty>"
                    + "<SearchProperty Id=\"B\"><Type>Slider</Type><Name>unknown type</Name></SearchProperty>"
                    + "<SearchProperty><Type>CheckBoxList</Type><Name>no Id</Name></SearchProperty>"
                    + "<SearchProperty Id=\"C\"><Name>no type</Name></SearchProperty>"
                    + "<SearchProperty Id=\"D\"><Type>Range</Type><Name>range without its settings</Name></SearchProperty>"
                    + "</SearchGroup></SearchGroups></Root>");

                var group = Assert.Single(BRIVAVIAConfiguration.Get().GetParametersGroup(BRIVAVIAParoisManager.sInteriorWallID));
                Assert.Equal(new[] { "kept" }, group.Parameters.Select(p => p.Name));
                Assert.Null(group.Icon); // a group name without an icon
            }
            finally
            {
                File.WriteAllBytes(file, shipped);
            }
        }

        [Fact]
        public void ColumnsOfExternalWalls()
        {
            BRIVAVIAColumnsMgr.ClearCheckedColumns(); // as the dialog does on choosing a kind
            try
            {
                // The constructor fills the static AllSolutions for the given kind; the new
                // instance itself is not kept.
                new BRIVAVIASolutionsManager(BRIVAVIAParoisManager.sExteriorWallID);
                var first = BRIVAVIASolutionsManager.AllSolutions[0];

                var defaults = new[]
                {
                    "{5D542F1E-E03F-40AF-80DA-AC4A9ABEF07D} Nom forced", "{E55B949C-EECA-4513-9638-55D8B1362397} Parement extérieur forced",
                    "C2131721-62B6-4B30-A440-A3F4BFD93E12 Parement intérieur", "D2EEA4D8-0289-40EF-B402-BD53246EDB9F Feu",
                    "BD3E2AF0-BFCA-419B-BB6F-451935B074A7 Rw+C (dB)", "A589796E-5277-4742-8D08-2A61D74FC515 Up (W/(m².K))",
                    "{810A9641-E257-4704-8ED1-EA9D15D45329} Epaisseur (mm) forced",
                };
                // The seven default columns, in order: three carry mForcedChecked ("forced") and
                // none is unchecked.
                Assert.Equal(defaults, BRIVAVIAColumnsMgr.GetSelectedColumns(first).Select(Describe));

                // Then the solution's known properties with a value, last first, but the excluded ones.
                Assert.Equal(defaults.Concat(new[]
                {
                    "BCA32353-C3FB-442E-A40C-71CC4D13CE49 Fiche catalogue unchecked",
                    "064409E0-A2FC-4750-B195-3DE246F1BA49 Résistance thermique de la paroi unchecked",
                    "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469 Epaisseur isolant intérieur unchecked",
                    "E7E60E9C-D67C-489A-B1BA-D07EC162DC3F Epaisseur doublage intérieur unchecked",
                    "A49950D5-3B18-4DA4-8EB2-E09C339908D3 Entraxe des montants unchecked",
                    "6658DB87-ED18-4F5D-85EA-C20B7B4CCB21 Epaisseur des montants unchecked",
                    "F0787127-649D-44B4-A587-37C2A06ACE31 Epaisseur isolant extérieur unchecked",
                    "978E0702-C92D-4965-9A28-8054DAFD3E93 Epaisseur isolant dans l'ossature unchecked",
                }), BRIVAVIAColumnsMgr.GetAllColumns(first).Select(Describe));
            }
            finally
            {
                // Checked columns are static, so they are cleared again for the next test.
                BRIVAVIAColumnsMgr.ClearCheckedColumns();
            }
        }

        [Fact]
        public void AllColumnsLeaveOutEmptyAndUnknownProperties()
        {
            // Of the three properties only the one with value 45 is expected as an extra column;
            // the empty value and the third key are not.
            var solution = new BRIVAVIASolution
            {
                ParoisId = BRIVAVIAParoisManager.sExteriorWallID,
                Properties = new[]
                {
                    new KeyValuePair<string, string>("6658DB87-ED18-4F5D-85EA-C20B7B4CCB21", "45"),
                    new KeyValuePair<string, string>("064409E0-A2FC-4750-B195-3DE246F1BA49", ""),
                    new KeyValuePair<string, string>("00000000-0000-0000-0000-000000000000", "5"),
                },
            };
            Assert.Equal(new[] { "6658DB87-ED18-4F5D-85EA-C20B7B4CCB21 Epaisseur des montants unchecked" },
                BRIVAVIAColumnsMgr.GetAllColumns(solution).Skip(7).Select(Describe)); // after the 7 default columns
        }

        /// <summary>
        /// Runs the command as Revit would, with the session's UIApplication, an empty message and
        /// an empty element set.
        /// </summary>
        private Result RunOpenCBC()
        {
            string message = "";
            return new BRIVAVIAOpenCBCCommand().Execute(new ExternalCommandData(mSession.UI), ref message, new ElementSet());
        }

        /// <summary>
        /// The group's name, then " -" when IsHorizontalAlignement, then " | ". After that comes
        /// the icon's file name without its extension, "brivavia_" and "_icon"
        /// (brivavia_feu_icon.png gives feu), then ": " and the parameters joined by "; ".
        /// </summary>
        private static string Describe(BRIVAVIAParameterGroup inGroup)
        {
            return inGroup.Name + (inGroup.IsHorizontalAlignement ? " -" : "") + " | "
                + Path.GetFileNameWithoutExtension(inGroup.Icon).Replace("brivavia_", "").Replace("_icon", "") + ": "
                + string.Join("; ", inGroup.Parameters.Select(Describe));
        }

        /// <summary>Kind, Id (8 first characters), name, unit, precision, then what the kind adds.</summary>
        private static string Describe(BRIVAVIAParameter inParameter)
        {
            // The kind is the class name without "BRIVAVIA" and "Parameter", so
            // BRIVAVIARangeParameter gives Range; Substring(0, 8) needs an Id of at least eight
            // characters.
            string text = inParameter.GetType().Name.Replace("BRIVAVIA", "").Replace("Parameter", "") + " " + inParameter.Id.Substring(0, 8)
                + " " + inParameter.Name + " " + inParameter.UnitString + " " + inParameter.Precision + (inParameter.IsExclusive ? " exclusive" : "");
            if (inParameter is BRIVAVIARangeParameter range)
                text += " f" + range.Frequency.ToString(CultureInfo.InvariantCulture) + (range.HasFixedValues ? " fixed" : "");
            // Top-level items are paired in order with their visible names, as "1=1 plaque"; Zip
            // stops at the shorter of the two lists.
            if (inParameter is BRIVAVIACheckBoxTreeViewParameter tree)
                text += " [" + string.Join(", ", tree.TopLevelItems.Zip(tree.TopLevelItemsVisibleNames, (n, v) => n + "=" + v)) + "]";
            return text;
        }

        private static string Describe(BRIVAVIAColumnsMgr.BRIVAVIAColumn inColumn)
        {
            // A column shows " forced" when mForcedChecked is set and " unchecked" when mIsChecked
            // is false.
            return inColumn.mKey + " " + inColumn.mName + (inColumn.mForcedChecked ? " forced" : "") + (inColumn.mIsChecked ? "" : " unchecked");
        }
    }
}
