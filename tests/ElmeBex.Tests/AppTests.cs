/*
 * Tests for the ElmeBex application layer, run against one shared application object supplied by
 * AppFixture: start-up paths, the log and localisation, saving and parsing settings, the log
 * guard, exception parameters, HTTP requests and file downloads against a local Loopback server,
 * and two WinForms dialogs driven through Modal. Several tests read the current log file and look
 * at text the code under test appended, so the log file, the settings store and the static
 * FHApplication are state shared by every test here. The settings test depends on its order of
 * calls: it writes values, calls Terminate, then reads them back through a new FHSettings.
 */
using ElmeBex.Application;
using ElmeBex.Datas;
using ElmeBex.Globalisation;
using ElmeBex.IO;
using ElmeBex.Network;
using ElmeBex.Quality;
using ElmeBex.UI.Datas;
using ElmeBex.UI.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ElmeBex.UI.Forms.FHUIMessageBox;

namespace ElmeBex.Tests
{
    /// <summary>
    /// xUnit does not run tests of the same collection in parallel, which keeps the shared log file
    /// and settings from being written by two tests at once.
    /// </summary>
    [Collection("app")]
    public class AppTests
    {
        private readonly AppFixture mFx;
        public AppTests(AppFixture inFx) { mFx = inFx; }

        /// <summary>
        /// Reads the whole log on each access; a test that needs only its own entries records the
        /// length first and takes the substring after it.
        /// </summary>
        private static string Log => File.ReadAllText(FHLog.CurrentLogFile);

        [Fact]
        public void InitialiseSetsPathsLogSettingsAndLocalisation()
        {
            // The expected data folder is roaming AppData, then "ElmeBexTests", then the
            // application name; the Log and Config folders are checked beneath it.
            string lData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ElmeBexTests", mFx.Settings.ApplicationName);
            Assert.Same(mFx.App, FHApplication.sFHApplication);
            Assert.Equal("Test", mFx.App.ApplicationVariantName);
            Assert.Equal(lData, FHPath.ApplicationDataFolderPath());
            Assert.Equal(Path.Combine(mFx.AppFolder, "resources"), FHPath.ApplicationResourcesFolderPath());
            Assert.Equal(Path.Combine(lData, "Log", "Log.txt"), FHLog.CurrentLogFile);
            Assert.Contains("Parse xml lang file", Log);
            Assert.Equal(Path.Combine(lData, "Config", "Test.xml"), mFx.App.Settings.ApplicationCurrentConfigFilePath);
            Assert.True(Directory.Exists(Path.Combine(lData, "Config")));

            FHLocalisation lLoc = FHLocalisation.Get();
            Assert.Equal("Hello Bob", lLoc.Localise("Hello", FHLangageCode.kEnglish, "Bob"));
            Assert.Equal("Bonjour Bob", lLoc.Localise("Hello", FHLangageCode.kFrench, "Bob"));
            // "OnlyFr" is expected to fall back to its French text when English is asked for, and
            // "Missing" to come back as the key itself while a "Cannot find specified resource"
            // line goes to the log.
            Assert.Equal("Seulement", lLoc.Localise("OnlyFr", FHLangageCode.kEnglish));
            Assert.Equal("Missing", lLoc.Localise("Missing", FHLangageCode.kEnglish));
            Assert.Contains("Cannot find specified resource", Log);
        }

        [Fact]
        public void SettingsAreFoundOrCreatedSavedAndReloaded()
        {
            FHSettings lSettings = mFx.App.Settings;
            // FindOrCreate stores the default when the key is absent and returns the stored value
            // otherwise, which is why asking for "s" with "other" still gives "v".
            Assert.Equal("v", lSettings.FindOrCreateSettingString("s", "v"));
            Assert.Equal(7, lSettings.FindOrCreateSettingInt("i", 7));
            Assert.True(lSettings.FindOrCreateSettingBool("b", true));
            using (new FHCultureScope("fr-FR"))
                lSettings.SetSetting("d", 2.5); // stored as "2,5"
            Assert.Equal("v", lSettings.FindOrCreateSettingString("s", "other"));
            // Terminate must come before the reload, since the new FHSettings only sees what the
            // file holds; the four keys s, i, b and d give the count of 4.
            lSettings.Terminate();

            var lReloaded = new FHSettings();
            lReloaded.Initialise(mFx.Settings);
            Assert.Equal("v", lReloaded.FindOrCreateSettingString("s", "other"));
            Assert.Equal(7, lReloaded.FindOrCreateSettingInt("i", 0));
            Assert.True(lReloaded.FindOrCreateSettingBool("b", false));
            // The value was written under fr-FR, but it must read back as 2.5 outside that culture
            // scope.
            Assert.Equal(2.5, lReloaded.FindOrCreateSettingDouble("d", 0));
            Assert.Equal(4, lReloaded.GetNbrSettings());
        }

        [Fact]
        public void SettingsFileEntriesWithoutKeyOrValueAreDroppedAndEmptyValuesKept()
        {
            // The variant's config file is Config/Empty.xml (see the Test.xml path above), so it
            // is written before Initialise reads it.
            var lVariant = mFx.Variant("Empty");
            // Of the four entries, one has an empty key and one lacks a value attribute and both
            // are dropped; "a" keeps its empty value, and that empty string wins over the default
            // below.
            File.WriteAllText(Path.Combine(FHPath.ApplicationDataFolderPath(), "Config", "Empty.xml"),
                "<settings><setting key=\"a\" value=\"\"/><setting key=\"b\" value=\"x\"/><setting key=\"\" value=\"y\"/><setting key=\"c\"/></settings>");
            var lSettings = new FHSettings();
            lSettings.Initialise(lVariant);
            Assert.Equal(new[] { "a", "b" }, lSettings.GetAllSettingNames());
            Assert.Equal("", lSettings.FindOrCreateSettingString("a", "default"));
        }

        [Fact]
        public void LoggingBeforeInitialiseThrows()
        {
            string lLogFile = FHLog.CurrentLogFile;
            FHLog.CurrentLogFile = ""; // the state before FHLog.Initialise
            try
            {
                // The guard throws a plain Exception rather than an FHException, and the finally
                // block restores the path so later tests can still log.
                Assert.Contains("uninitialized", Assert.Throws<Exception>(() => FHLog.LogMessage("too early")).Message);
            }
            finally { FHLog.CurrentLogFile = lLogFile; }
        }

        [Fact]
        public void ExceptionsCarryTheirParametersIntoTheLog()
        {
            // These calls pass their checks and must throw nothing.
            FHException.ThrowIfNull(new object(), "not thrown");
            FHException.ThrowIfFalse(true, "not thrown");
            var lNull = Assert.Throws<FHException>(() => FHException.ThrowIfNull(null, "null thing", new FHParameter("Key", "K1")));
            var lFalse = Assert.Throws<FHException>(() => FHException.ThrowIfFalse(false, "false thing", new FHParameter("A", "1"), new FHParameter("B", "2")));
            Assert.Equal("null thing", lNull.FHMessage);
            Assert.Equal(new[] { "Key=K1" }, lNull.Parameters.Select(p => p.Name + "=" + p.Value));
            Assert.Equal(new[] { "A=1", "B=2" }, lFalse.Parameters.Select(p => p.Name + "=" + p.Value));

            FHLog.LogException(lFalse);
            string lLog = Log;
            // Expected layout: a header line with the message, then one line per parameter,
            // indented three spaces as "Name : Value", all ending in \n.
            Assert.Contains("FH Exception : false thing\n   A : 1\n   B : 2\n", lLog);
        }

        [Fact]
        public void ServerRequestsGetAndPostOrReturnEmptyAndLog()
        {
            // The handler echoes the method, the path with its query and the body, then adds " é"
            // so that the reply is checked to be decoded as UTF-8.
            using (var lServer = new Loopback(r => Encoding.UTF8.GetBytes(r.HttpMethod + " " + r.Url.PathAndQuery + " "
                + new StreamReader(r.InputStream).ReadToEnd() + " é")))
            {
                Assert.Equal("GET /list?kind=wall  é", FHServerRequest.RequestTo(lServer.Url + "list?kind=wall"));
                // With "GET", the data goes into the query string as &input_data=..., already
                // encoded and not encoded again; the body is empty, hence two spaces.
                Assert.Equal("GET /list?kind=wall&input_data=a%3Db  é", FHServerRequest.RequestTo(lServer.Url + "list?kind=wall", "a%3Db", "GET"));
                // A response left open keeps one of the server's two connections: the third request would wait for the timeout.
                var lReplies = new List<string>();
                // With no method given, the request is a POST whose body is "&input_data=" plus
                // the data; the thread is a background one, so a stalled request cannot keep the
                // test process alive.
                var lPosts = new Thread(() => { for (int i = 0; i < 60; i++) lReplies.Add(FHServerRequest.RequestTo(lServer.Url + "query", "a%3Db")); }) { IsBackground = true };
                lPosts.Start();
                Assert.True(lPosts.Join(20000), "POSTs in a row stalled");
                Assert.All(lReplies, r => Assert.Equal("POST /query &input_data=a%3Db é", r));
            }

            // A request to an address that does not answer returns "" and logs the failure;
            // splitting the new part of the log on the marker counts two entries, one per call.
            int lLogLength = Log.Length;
            string lDown = Loopback.FreeUrl();
            Assert.Equal("", FHServerRequest.RequestTo(lDown));
            Assert.Equal("", FHServerRequest.RequestTo(lDown, "x"));
            string lNew = Log.Substring(lLogLength);
            Assert.Equal(2, lNew.Split(new[] { "System Exception : " }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void FileDownloaderReportsProgressAndCompletion()
        {
            // The (byte) cast wraps every 256, so the byte-for-byte comparison catches truncated
            // or reordered content.
            byte[] lContent = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray();
            string lTarget = Path.Combine(Path.GetTempPath(), "ElmeBexDownload_" + Guid.NewGuid().ToString("N"));
            var lProgress = new List<double>();
            var lCompleted = new ManualResetEventSlim();
            System.ComponentModel.AsyncCompletedEventArgs lEnd = null;
            var lDownloader = new FHFileDownloader();
            // Progress events arrive on other threads, so the list is only touched under a lock.
            lDownloader.DownloadProgressChanged += p => { lock (lProgress) lProgress.Add(p); };
            lDownloader.DownloadProgressChanged += p => { }; // a second handler
            lDownloader.DownloadFileCompleted += e => { lEnd = e; lCompleted.Set(); };
            try
            {
                using (var lServer = new Loopback(r => lContent))
                {
                    // The call returns before the file is written; the test waits up to 20 s for
                    // the completion event.
                    lDownloader.DownloadFileASync(lServer.Url + "file.bin", lTarget);
                    Assert.True(lCompleted.Wait(20000), "DownloadFileCompleted was not raised");
                }
                Assert.Null(lEnd.Error);
                Assert.Equal(lContent, File.ReadAllBytes(lTarget));
                // Progress handlers run asynchronously: the last one may still be on its way.
                Assert.True(SpinWait.SpinUntil(() => { lock (lProgress) return lProgress.Contains(100); }, 5000), "no 100% progress");
                lock (lProgress) Assert.All(lProgress, p => Assert.InRange(p, 0, 100));

                // A failed download still completes, and says why.
                lCompleted.Reset();
                // The same downloader is reused after Reset; an unreachable address must still
                // raise DownloadFileCompleted, with Error set.
                lDownloader.DownloadFileASync(Loopback.FreeUrl() + "file.bin", lTarget);
                Assert.True(lCompleted.Wait(20000), "DownloadFileCompleted was not raised for a failed download");
                Assert.NotNull(lEnd.Error);
            }
            finally { File.Delete(lTarget); }
        }

        /// <summary>
        /// inShown is the sorted list of the buttons' control names; inClick names the one clicked,
        /// and the box must return its DialogResult.
        /// </summary>
        [Theory]
        [InlineData(FHUIButtons.OK, "button_OK", "button_OK", DialogResult.OK)]
        [InlineData(FHUIButtons.OKCancel, "button_Cancel,button_OK", "button_Cancel", DialogResult.Cancel)]
        [InlineData(FHUIButtons.YesNo, "button_No,button_Yes", "button_No", DialogResult.No)]
        [InlineData(FHUIButtons.YesNoCancel, "button_Cancel,button_No,button_Yes", "button_Yes", DialogResult.Yes)]
        public void MessageBoxShowsTheButtonsAskedForAndReturnsTheClickedOne(FHUIButtons inButtons, string inShown, string inClick, DialogResult inExpected)
        {
            string lTitle = null, lShown = null;
            // The callback runs while the box is open; the title is expected to be the application
            // name.
            DialogResult lResult = Modal.Run(() => FHUIMessageBox.Show("Body", inButtons), f =>
            {
                lTitle = f.Text;
                lShown = string.Join(",", f.Controls.Find("flowLayoutPanel_Buttons", true).Single().Controls.Cast<Control>().Select(c => c.Name).OrderBy(n => n));
                Modal.Click(f, inClick);
            });
            Assert.Equal(mFx.Settings.ApplicationName, lTitle);
            Assert.Equal(inShown, lShown);
            Assert.Equal(inExpected, lResult);
        }

        [Theory]
        [InlineData("button_ok", DialogResult.OK)]
        [InlineData("button_cancel", DialogResult.Cancel)]
        public void SettingsDialogBuildsItsControlsAndCloses(string inClick, DialogResult inExpected)
        {
            // The check box and radio button are created with the group as their parent, so they
            // appear in its Controls in creation order and are not passed to the dialog
            // themselves.
            var lGroup = FHUIControl.NewControlsGroup("Options", "group");
            var lCheck = FHUIControl.NewControlCheckBoxButton("Check me", "check", "p1", lGroup);
            var lRadio = FHUIControl.NewControlRadioButton("Pick me", "radio", "p2", lGroup);
            var lLabel = FHUIControl.NewControlLabel("Some text", "label");
            // The last argument is a value, "l", so the item shown as "Large" starts selected.
            var lCombo = FHUIControl.NewControlComboBox("Size", new[] { "Small", "Large" }, new[] { "s", "l" }, "combo", "l");

            using (var lDialog = new FHUISettingsDialog("My settings", 480, 240, new List<FHUIControl> { lGroup, lLabel, lCombo }))
            {
                Assert.Equal("My settings", lDialog.Text);
                var lGroupBox = Assert.IsType<GroupBox>(lGroup.mControl);
                Assert.Equal("Options", lGroupBox.Text);
                Assert.Equal(new Control[] { lCheck.mControl, lRadio.mControl }, lGroupBox.Controls.Cast<Control>());
                Assert.False(lCheck.mControl.Bounds.IntersectsWith(lRadio.mControl.Bounds), "the group's children overlap");
                Assert.Equal("Check me", Assert.IsType<CheckBox>(lCheck.mControl).Text);
                Assert.IsType<RadioButton>(lRadio.mControl);
                Assert.Equal("Some text", Assert.IsType<Label>(lLabel.mControl).Text);
                var lComboBox = lCombo.mControl.Controls.OfType<ComboBox>().Single();
                Assert.Equal(new[] { "Small", "Large" }, lComboBox.Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal("Large", lComboBox.SelectedItem.ToString());

                // The box is ticked inside the dialog and must stay ticked after either button,
                // Cancel included.
                DialogResult lResult = Modal.Run(() => lDialog.ShowDialog(), f =>
                {
                    ((CheckBox)lCheck.mControl).Checked = true;
                    // At 480 by 240, both buttons must lie wholly inside the client area.
                    Assert.All(new[] { "button_ok", "button_cancel" }, b => Assert.True(f.ClientRectangle.Contains(f.Controls.Find(b, true).Single().Bounds), b + " outside the dialog"));
                    Modal.Click(f, inClick);
                });
                Assert.Equal(inExpected, lResult);
                Assert.True(((CheckBox)lCheck.mControl).Checked);
            }
        }
    }
}
