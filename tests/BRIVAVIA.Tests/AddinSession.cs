/*
 * Starts the add-in once for the whole "addin" collection and shares it with every test class in
 * it. It points the application data folder at a fresh temporary directory and launches
 * BackEnd.exe under mono on a free loopback port, then waits for that process to answer. Next it
 * opens the sample project, runs FHRevitApplication.OnStartup and loads the configuration and the
 * property and parois managers against that address. xUnit disposes the session after the
 * collection's last test, which shuts the add-in down and ends the back-end process.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using ElmeBex.Application;
using RevitUtilities.App;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The add-in's managers, FHApplication and FHLog are static state shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRIVAVIA.Tests
{
    /// <summary>
    /// The add-in started as BRIVAVIAApplication.OnStartup starts it (less the ribbon, whose command
    /// classes hold the WPF dialog), against the back-end stand-in started on a free loopback port.
    /// </summary>
    public sealed class AddinSession : IDisposable
    {
        public static readonly string sFolder = AppDomain.CurrentDomain.BaseDirectory;
        public readonly UIApplication UI = new UIApplication(new Application(LanguageType.French));
        public readonly UIControlledApplication Controlled;
        public readonly FHRevitApplication App = new FHRevitApplication();
        public readonly string BackEndUrl;
        private readonly Process mBackEnd;

        public AddinSession()
        {
            // A GUID-named folder keeps each session's settings and written files apart from those
            // of any other run.
            string dataFolder = Path.Combine(Path.GetTempPath(), "BRIVAVIA.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataFolder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dataFolder); // ApplicationData under Mono

            // Port 0 asks the system for a free port, read back from LocalEndpoint; the listener
            // is stopped so BackEnd.exe can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BackEndUrl = "http://127.0.0.1:" + port + "/";
            mBackEnd = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(sFolder, "BackEnd.exe") + "\" " + port + " \"" + Path.Combine(sFolder, "data") + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Polls the version address every 100 ms, up to 100 tries (about 10 seconds); if it
            // never answers, startup goes on and the later requests find no back end.
            for (int i = 0; i < 100 && !Answers(BackEndUrl + "version"); i++)
                Thread.Sleep(100);

            UI.OpenAndActivateDocument(Path.Combine(sFolder, "samples", "Projet.rvt.xml"));
            Controlled = new UIControlledApplication(UI);
            var settings = new FHApplication.FHApplicationSettings
            {
                ApplicationFolderPath = sFolder,
                ApplicationName = BRIVAVIAApplication.sApplicationName,
                ApplicationVariantName = BRIVAVIAApplication.sApplicationVariantName,
                ApplicationVendorName = "BRIVAVIA",
                UseMyDocumentsApplicationFolder = false,
                UseVendorSubFolder = false,
            };
            // Settings only exists once OnStartup has succeeded. The address is stored next, and
            // only then are the configuration and managers loaded, so they read the new address.
            Assert.Equal(Result.Succeeded, App.OnStartup(Controlled, settings));
            App.Settings.SetSetting("BackEndUrl", BackEndUrl);
            BRIVAVIAConfiguration.Get();
            BRIVAVIAPropertyManager.Get().Initialise();
            BRIVAVIAParoisManager.Get().Initialise();
            // Fires the idling event once, as Revit does after startup.
            Controlled.RaiseIdling();
        }

        private static bool Answers(string inUrl)
        {
            // Any reply counts as up; a WebException, such as a refused connection, means the
            // process is not listening yet.
            try { new WebClient().DownloadString(inUrl); return true; }
            catch (WebException) { return false; }
        }

        public void Dispose()
        {
            App.OnShutdown(Controlled);
            // Kill on a process that has already exited would throw, so it is checked first.
            if (!mBackEnd.HasExited)
                mBackEnd.Kill();
        }
    }

    /// <summary>
    /// Binds the name used by [Collection("addin")] to one shared AddinSession fixture.
    /// </summary>
    [CollectionDefinition("addin")]
    public class AddinCollection : ICollectionFixture<AddinSession> { }
}
