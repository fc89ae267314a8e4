// Stand-in for the part of the Revit host program that loads an add-in. Revit is a CAD host that
// is not rebuilt: this only reads the add-in manifest, loads the assembly it names, creates the
// class it names, calls OnStartup with a UIControlledApplication over the project document given on
// the command line, prints the ribbon built, raises Idling once and calls OnShutdown.
// Usage: RevitHost <manifest.addin> <project document>
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: RevitHost <manifest.addin> <project document>");
                return 2;
            }
            var manifest = new XmlDocument();
            manifest.Load(args[0]);
            XmlNode addIn = manifest.SelectSingleNode("/RevitAddIns/AddIn[@Type='Application']");
            string assemblyPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[0])), addIn["Assembly"].InnerText);
            string className = addIn["FullClassName"].InnerText;

            var uiApplication = new UIApplication(new Application(LanguageType.French));
            uiApplication.OpenAndActivateDocument(args[1]);
            Console.WriteLine("Document: " + args[1]);
            var controlledApplication = new UIControlledApplication(uiApplication);

            var application = (IExternalApplication)Assembly.LoadFrom(assemblyPath).CreateInstance(className);
            Console.WriteLine("Loaded " + className + " from " + assemblyPath);

            Step("OnStartup", () => Console.WriteLine("OnStartup: " + application.OnStartup(controlledApplication)));
            foreach (string tab in controlledApplication.TabNames)
            {
                Console.WriteLine("Tab " + tab);
                foreach (RibbonPanel panel in controlledApplication.GetRibbonPanels(tab))
                {
                    Console.WriteLine("  Panel " + panel.Name);
                    foreach (RibbonItem item in panel.GetItems())
                        Console.WriteLine("    " + item.Name);
                }
            }
            Step("Idling", () => controlledApplication.RaiseIdling());
            Step("OnShutdown", () => Console.WriteLine("OnShutdown: " + application.OnShutdown(controlledApplication)));
            return 0;
        }

        /// <summary>Like Revit, the host reports an add-in's failure and goes on.</summary>
        private static void Step(string inName, Action inAction)
        {
            try
            {
                inAction();
            }
            catch (Exception e)
            {
                Console.WriteLine(inName + " failed: " + e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
