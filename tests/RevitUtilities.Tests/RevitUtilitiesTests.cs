/*
 * Exercises RevitUtilities' add-in application, task processor, document wrapper, shared parameter
 * accessor and transaction through the calls Revit makes. Start builds a UI application in a
 * chosen language, points the application folder and ApplicationData at a fresh temporary folder
 * and runs OnStartup. The startup, shutdown and task tests then inspect the returned Session,
 * raising Idling by hand as Revit does between commands. The document and transaction tests open
 * the sample project directly and never start the add-in.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ElmeBex.Application;
using ElmeBex.Globalisation;
using ElmeBex.IO;
using ElmeBex.Quality;
using RevitUtilities.App;
using RevitUtilities.Doc;
using RevitUtilities.Parameters;
using RevitUtilities.Tasks;
using RevitUtilities.Transactions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// FHApplication, FHLog and FHLang are static state shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RevitUtilities.Tests
{
    // RevitUtilities' classes driven on the Revit stand-in (stubs/RevitAPI), as Revit drives them.
    public class RevitUtilitiesTests
    {
        /// <summary>
        /// Resolved from the test binaries' folder, so the sample must be copied beside the built
        /// assembly; each document test opens its own Document from it.
        /// </summary>
        static readonly string sSample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "samples", "Projet.rvt.xml");

        /// <summary>
        /// Holds what a test needs after Start: the add-in, the UI application and controlled
        /// application it is attached to, and the settings OnStartup received, which the shutdown
        /// test reuses to reread the saved file.
        /// </summary>
        class Session
        {
            public FHRevitApplication App = new FHRevitApplication();
            public UIApplication UI;
            public UIControlledApplication Controlled;
            public FHApplication.FHApplicationSettings Settings;
        }

        // The start Revit gives an add-in: a fresh folder for the application and its data.
        static Session Start(LanguageType inLanguage)
        {
            // The GUID in "N" format is 32 hex digits without hyphens, so every Start gets its own
            // folder and no test sees another's settings or log.
            string folder = Path.Combine(Path.GetTempPath(), "RevitUtilitiesTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Environment variables are process-wide, so the most recent Start decides this for
            // every later call.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder); // ApplicationData under Mono
            // The language given here is the one OnStartup reads from Revit, as the German test
            // checks.
            Session s = new Session { UI = new UIApplication(new Application(inLanguage)) };
            s.Controlled = new UIControlledApplication(s.UI);
            s.Settings = new FHApplication.FHApplicationSettings { ApplicationFolderPath = folder, ApplicationName = "RevitUtilitiesTests", ApplicationVariantName = "test" };
            Assert.Equal(Result.Succeeded, s.App.OnStartup(s.Controlled, s.Settings));
            return s;
        }

        [Fact]
        public void OnStartupInitialisesElmeBexTakesRevitsLanguageAndListensToIdling()
        {
            Session s = Start(LanguageType.German);

            Assert.Equal(s.Settings.ApplicationFolderPath, FHPath.ApplicationFolderPath());
            Assert.Same(s.App, FHRevitApplication.sRevitApplication);
            Assert.Equal(FHLangageCode.kGerman, FHLang.sCurrentLangageCode);
            // Nothing is stored before the first Idling; the handler takes the UIApplication from
            // the event.
            Assert.Null(s.App.mRvtUIApplication);
            s.Controlled.RaiseIdling();
            Assert.Same(s.UI, s.App.mRvtUIApplication);
        }

        [Fact]
        public void OnShutdownSavesTheSettings()
        {
            Session s = Start(LanguageType.French);
            s.App.Settings.SetSetting("LastSolution", "Mur 145");

            Assert.Equal(Result.Succeeded, s.App.OnShutdown(s.Controlled));
            // A fresh FHSettings initialised from the same settings only sees the value if
            // OnShutdown wrote it where Initialise reads.
            FHSettings reread = new FHSettings();
            reread.Initialise(s.Settings);
            Assert.Equal("Mur 145", reread.FindOrCreateSettingString("LastSolution"));
        }

        /// <summary>
        /// Records its name before throwing, so the broken task still shows in the run list and the
        /// order of runs can be compared.
        /// </summary>
        class RecordingTask : FHTask
        {
            readonly string mName;
            readonly List<string> mRuns;
            public RecordingTask(string inName, List<string> inRuns) { mName = inName; mRuns = inRuns; }
            public override void Execute(UIApplication inRvtUIApplication)
            {
                mRuns.Add(mName);
                if (mName == "broken")
                    throw new InvalidOperationException("broken task failed");
            }
            public override string Id() { return mName; }
            public override string Name() { return mName; }
        }

        [Fact]
        public void IdlingRunsEachQueuedTaskOnceAndOneThatThrowsIsLoggedWhileTheNextStillRuns()
        {
            Session s = Start(LanguageType.English_USA);
            List<string> runs = new List<string>();
            foreach (string name in new[] { "first", "broken", "last" })
                s.App.mRevitTaskProcessor.AddTask(new RecordingTask(name, runs));

            s.Controlled.RaiseIdling();
            // After two Idling events each name appears once, so no task runs again, and "last"
            // ran even though "broken" threw.
            s.Controlled.RaiseIdling();

            Assert.Equal(new[] { "first", "broken", "last" }, runs);
            // The exception reached the log instead of escaping RaiseIdling.
            Assert.Contains("broken task failed", File.ReadAllText(FHLog.CurrentLogFile));
        }

        [Fact]
        public void DocumentFindsElementsByClassAndByCategoryAndFormatsInDisplayUnits()
        {
            FHRevitDocument doc = new FHRevitDocument(new Application().OpenDocumentFile(sSample));

            // Assert.Equal compares sequences in order, so this also fixes the order in which
            // FindAllElements returns the wall types.
            Assert.Equal(new[] { "Mur extérieur - Béton 200", "Cloison 72/48", "Mur-rideau" }, doc.FindAllElements<WallType>().Select(w => w.Name));
            // The category holds the materials only, not their thermal assets.
            List<Material> materials = doc.FindAllElements<Material>(BuiltInCategory.OST_Materials);
            Assert.Equal(4, materials.Count);
            // An element of the category that failed the cast to Material would show up here as a
            // null entry.
            Assert.DoesNotContain(null, materials);
            // One foot in millimetres, to the document's accuracy of 1, with its symbol.
            Assert.Equal("305 mm", doc.UserValue(1.0, UnitType.UT_Length));
        }

        [Fact]
        public void SharedParameterAccessorFindsADefinitionByGuidThenRestoresThePreviousFile()
        {
            string file = Path.GetTempFileName();
            // Written as UTF-16 with a byte-order mark; the PARAM line's GROUP column refers to
            // the group with ID 1.
            File.WriteAllLines(file, new[] {
                "# This is a Revit shared parameter file.", "*META\tVERSION\tMINVERSION", "META\t2\t1",
                "*GROUP\tID\tNAME", "GROUP\t1\tBRIVAVIA",
                "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE",
                "PARAM\t978E0702-C92D-4965-9A28-8054DAFD3E93\tEpaisseur isolant\tLENGTH\t\t1\t1\t\t1" }, Encoding.Unicode);
            // A known previous file name lets the test check that it is put back.
            Application app = new Application { SharedParametersFilename = "previous.txt" };

            // The accessor swaps the application's shared parameter file for its lifetime, and
            // Dispose restores the earlier one.
            using (FHRevitSharedParameterAccessor accessor = new FHRevitSharedParameterAccessor(app, file))
            {
                Assert.Equal(file, app.SharedParametersFilename);
                ExternalDefinition definition = accessor.FindDefinition(new Guid("978E0702-C92D-4965-9A28-8054DAFD3E93"));
                Assert.Equal("Epaisseur isolant", definition.Name);
                Assert.Equal(ParameterType.Length, definition.ParameterType);
                // An unknown GUID gives null rather than an exception.
                Assert.Null(accessor.FindDefinition(Guid.NewGuid()));
            }
            Assert.Equal("previous.txt", app.SharedParametersFilename);
        }

        [Fact]
        public void TransactionDisposedWithoutCommitLeavesTheDocumentAsItWasAndACommittedOneKeepsTheChange()
        {
            Document rvtDoc = new Application().OpenDocumentFile(sSample);
            FHRevitDocument doc = new FHRevitDocument(rvtDoc);
            WallType wall = doc.FindAllElements<WallType>()[0];
            // The null-conditional cast skips non-internal definitions; Single fails the test if
            // the URL parameter is missing or found twice.
            Parameter url = wall.Parameters.Single(p => (p.Definition as InternalDefinition)?.BuiltInParameter == BuiltInParameter.ALL_MODEL_URL);
            // Both calls act on the same wall and parameter, so the second call sees whatever the
            // first left behind.
            void Change(string inName, bool inCommit)
            {
                using (FHTransaction tr = new FHTransaction(rvtDoc, inName, false))
                {
                    tr.Start();
                    wall.Duplicate(inName);
                    url.Set(inName);
                    if (inCommit)
                        tr.Commit();
                }
            }

            Change("Rolled back", false);
            // Still the sample's three types: the duplicate was undone along with the URL.
            Assert.Equal(3, doc.FindAllElements<WallType>().Count);
            Assert.Equal("", url.AsString());

            Change("Committed", true);
            // The committed duplicate is appended after the sample's types.
            Assert.Equal("Committed", doc.FindAllElements<WallType>().Last().Name);
            Assert.Equal("Committed", url.AsString());
        }
    }
}
