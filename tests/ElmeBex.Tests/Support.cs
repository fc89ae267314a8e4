/*
 * Supplies shared test infrastructure: a fixture that writes two localisation files into a
 * temporary application folder and initialises FHApplication once, a loopback HTTP server, a
 * driver for modal WinForms dialogs, and a probe that runs FHCommandLine in a child mono process.
 * AppCollection attaches the fixture to the tests of the app collection. The fixture's Dispose
 * removes the temporary folder and the application data folder when those tests finish.
 */
using ElmeBex.Application;
using ElmeBex.Datas;
using ElmeBex.IO;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ElmeBex.Application.FHApplication;

// FHApplication, FHPath, FHLog and FHLocalisation are process-wide singletons, and FHLog can be
// initialised only once per process: every test that touches them is in the "app" collection,
// which runs serially and shares one FHApplication.Initialise.
namespace ElmeBex.Tests
{
    public sealed class AppFixture : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so App and AppFolder exist when the
        /// constructor writes the files and calls Initialise.
        /// </summary>
        public readonly FHApplication App = new FHApplication();
        public readonly FHApplicationSettings Settings;
        public readonly string AppFolder = Path.Combine(Path.GetTempPath(), "ElmeBexTests_" + Guid.NewGuid().ToString("N"));

        public AppFixture()
        {
            string xml = Directory.CreateDirectory(Path.Combine(AppFolder, "Resources", "xml")).FullName;
            // The French file holds one extra string inside a nested Group element, so only that
            // language has OnlyFr.
            File.WriteAllText(Path.Combine(xml, "enu.xml"), "<Strings><FHResource Id=\"Hello\">Hello {0}</FHResource></Strings>");
            File.WriteAllText(Path.Combine(xml, "fra.xml"),
                "<Strings><FHResource Id=\"Hello\">Bonjour {0}</FHResource><Group><FHResource Id=\"OnlyFr\">Seulement</FHResource></Group></Strings>");
            Settings = new FHApplicationSettings
            {
                ApplicationFolderPath = AppFolder, ApplicationName = Path.GetFileName(AppFolder),
                ApplicationVariantName = "Test", ApplicationVendorName = "ElmeBexTests", UseVendorSubFolder = true,
            };
            // The resource files must be on disk before Initialise, which runs here once for the
            // whole collection.
            App.Initialise(Settings);
        }

        /// <summary>
        /// Copies the settings, changing only the variant name and keeping the vendor subfolder on.
        /// </summary>
        public FHApplicationSettings Variant(string inVariant) => new FHApplicationSettings
        {
            ApplicationFolderPath = Settings.ApplicationFolderPath, ApplicationName = Settings.ApplicationName,
            ApplicationVariantName = inVariant, ApplicationVendorName = Settings.ApplicationVendorName, UseVendorSubFolder = true,
        };

        public void Dispose()
        {
            Directory.Delete(AppFolder, true);
            // The application data folder is deleted recursively. Its parent is removed only if
            // empty, because a non-recursive Delete throws IOException otherwise and that
            // exception is ignored.
            Directory.Delete(FHPath.ApplicationDataFolderPath(), true);
            try { Directory.Delete(Path.GetDirectoryName(FHPath.ApplicationDataFolderPath())); } catch (IOException) { }
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    /// <summary>A loopback HTTP server on a free 127.0.0.1 port; each request gets reply(request).</summary>
    public sealed class Loopback : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        /// <summary>
        /// Computed by a field initialiser, so the prefix is known before the constructor starts
        /// the listener.
        /// </summary>
        public readonly string Url = FreeUrl();

        public Loopback(Func<HttpListenerRequest, byte[]> reply)
        {
            mListener.Prefixes.Add(Url);
            mListener.Start();
            // The thread serves one request at a time. Closing the listener in Dispose makes
            // GetContext throw, which ends the loop, and IsBackground keeps the thread from
            // holding the process open.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = mListener.GetContext();
                        byte[] body = reply(context.Request);
                        // Setting the length before writing sends a Content-Length header instead
                        // of a chunked body.
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { } // the listener was closed
            }) { IsBackground = true }.Start();
        }

        public static string FreeUrl()
        {
            // Port 0 lets the OS choose a free port. The listener is stopped at once so
            // HttpListener can then bind that port.
            var lTcp = new TcpListener(IPAddress.Loopback, 0);
            lTcp.Start();
            int lPort = ((IPEndPoint)lTcp.LocalEndpoint).Port;
            lTcp.Stop();
            return "http://127.0.0.1:" + lPort + "/";
        }

        public void Dispose() => mListener.Close();
    }

    public static class Modal
    {
        /// <summary>
        /// Runs show (a modal dialog) while a WinForms timer waits for the dialog to be visible and
        /// then calls act on it; act must close it (click a button). If act fails or the dialog is
        /// still open 5 s later, the dialog is aborted so the test fails instead of hanging.
        /// </summary>
        public static DialogResult Run(Func<DialogResult> show, Action<Form> act)
        {
            Exception lError = null;
            bool lActed = false;
            int lTicks = 0;
            // A WinForms timer ticks on the UI thread inside the dialog's modal loop, so act runs
            // while show is still blocked.
            using (var lTimer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                lTimer.Tick += (s, e) =>
                {
                    Form lForm = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault();
                    // Ticks are 100 ms apart, so 50 ticks is 5 s. Before that, a tick waits for a
                    // visible form before acting, or, after acting, for the dialog to close. At 5
                    // s without a visible form, act is still tried once.
                    if (++lTicks < 50 && (lActed || lForm == null || !lForm.Visible)) return;
                    if (!lActed)
                    {
                        lActed = true;
                        // Resetting the count restarts the 5 s wait for the dialog to close after
                        // act.
                        lTicks = 0;
                        try { act(lForm); return; }
                        catch (Exception ex) { lError = ex; }
                    }
                    lError = lError ?? new Exception("the dialog did not close");
                    // Setting DialogResult on a modal form closes it, so show returns and the
                    // recorded error is rethrown.
                    if (lForm != null) lForm.DialogResult = DialogResult.Abort;
                };
                lTimer.Start();
                DialogResult lResult = show();
                if (lError != null) throw new Exception("While the dialog was open", lError);
                return lResult;
            }
        }

        /// <summary>
        /// Searches nested controls too; Single throws unless exactly one control has that name.
        /// </summary>
        public static void Click(Form inForm, string inButtonName) => ((Button)inForm.Controls.Find(inButtonName, true).Single()).PerformClick();
    }

    /// <summary>
    /// FHCommandLine reads the real process arguments, so it is run in a child process: a tiny
    /// executable (emitted here) whose Main calls Print.
    /// </summary>
    public static class CommandLineProbe
    {
        /// <summary>
        /// Runs as the child's entry point. It prints one Name|Value line per parameter, then the
        /// results of the two validations.
        /// </summary>
        public static void Print()
        {
            FHParametersSet lArgs = FHCommandLine.GetCommandLineArguments();
            foreach (FHParameter p in lArgs) Console.WriteLine(p.Name + "|" + p.Value);
            Console.WriteLine("valid|" + FHCommandLine.ValidateArguments(lArgs, "a", "k") + "," + FHCommandLine.ValidateArguments(lArgs, "a", "missing"));
        }

        public static string[] Run(string inArguments)
        {
            string lDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ElmeBexProbe_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // Writes a saveable dynamic assembly into the temporary directory whose console
                // entry point only calls Print.
                var lAssembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Probe"), AssemblyBuilderAccess.Save, lDir);
                var lType = lAssembly.DefineDynamicModule("Probe", "Probe.exe").DefineType("ProbeMain", TypeAttributes.Public);
                var lMain = lType.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
                var lIl = lMain.GetILGenerator();
                lIl.Emit(OpCodes.Call, typeof(CommandLineProbe).GetMethod(nameof(Print)));
                lIl.Emit(OpCodes.Ret);
                lType.CreateType();
                lAssembly.SetEntryPoint(lMain, PEFileKinds.ConsoleApplication);
                lAssembly.Save("Probe.exe");

                var lStart = new System.Diagnostics.ProcessStartInfo("mono", "Probe.exe " + inArguments)
                {
                    WorkingDirectory = lDir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
                };
                // MONO_PATH lists the folders of the test and library assemblies so the child can
                // resolve CommandLineProbe and FHCommandLine.
                lStart.EnvironmentVariables["MONO_PATH"] = string.Join(Path.PathSeparator.ToString(),
                    new[] { typeof(CommandLineProbe), typeof(FHCommandLine) }.Select(t => Path.GetDirectoryName(t.Assembly.Location)));
                using (var lProcess = System.Diagnostics.Process.Start(lStart))
                {
                    // Both streams are read to the end before waiting. A non-zero exit code raises
                    // an exception carrying the child's error output.
                    string lOut = lProcess.StandardOutput.ReadToEnd();
                    string lErr = lProcess.StandardError.ReadToEnd();
                    lProcess.WaitForExit();
                    if (lProcess.ExitCode != 0) throw new Exception("Probe.exe failed: " + lErr);
                    // Lines are split on '\n' and blank ones are dropped.
                    return lOut.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            finally { Directory.Delete(lDir, true); }
        }
    }
}
