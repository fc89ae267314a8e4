/*
 * Registers the add-in with Revit and builds its ribbon. When Revit starts, BRIVAVIAApplication
 * creates an FHRevitApplication helper, configures it with this assembly's folder and the
 * application name, and starts it. If that succeeds, it creates a ribbon tab named after
 * sApplicationName and fills it with panels of configurator buttons and a web-link button. It then
 * initialises the configuration, property and parois managers and calls the back-end version
 * handling. The two command classes here each open a fixed web address and report themselves
 * available in every case, while shutdown is handed back to the same helper that was created at
 * startup.
 */
namespace BRIVAVIA
{
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.UI;
    using static ElmeBex.Application.FHApplication;
    using ElmeBex.Datas;
    using ElmeBex.IO;
    using ElmeBex.Quality;
    using RevitUtilities.App;
    using RevitUtilities.Tasks;
    using RevitUtilities.UI;
    using RevitUtilities.Commands;

    using Newtonsoft.Json;

    using BRIVAVIA.Properties;
    using static System.Windows.Forms.LinkLabel;
    using System.Linq;
    using Autodesk.Revit.UI.Events;
    using Autodesk.Revit.Exceptions;
    using System.Windows.Threading;
    using Autodesk.Revit.DB.ExtensibleStorage;


    /******************************************************************************/
    [Transaction(TransactionMode.Manual)]
    public class BRIVAVIAOpenCBCCommand : FHRevitCommand
    {
        /******************************************************************************/
        public BRIVAVIAOpenCBCCommand()
        {
            // CommandId is a fixed identifier, while the visible name and tooltip come from the
            // Resources strings; the small and large image paths are relative strings given to the
            // helper along with the command.
            CommandId = "BRIVAVIA_OpenCBC";
            CommandName = Resources.BRIVAVIA_CmdName_OpenCBC;
            CommandImageFileName = "img\\goto_catalogue-bois-constructions-logo_small.png";
            CommandLargeImageFileName = "img\\goto_catalogue-bois-constructions-logo.png";
            CommandTooltip = Resources.BRIVAVIA_CmdToolTip_OpenCBC;
        }

        /******************************************************************************/
        public override Result FHExecute(UIApplication inRvtUiApplication)
        {
            // Hands a fixed web address to Process.Start and reports success without touching the
            // Revit document; no transaction is opened, which Manual transaction mode allows.
            Process.Start("https://www.building-library.example/");
            return Result.Succeeded;
        }

        /******************************************************************************/
        public override bool FHIsCommandAvailable(
          UIApplication inRvtUIApplication,
          CategorySet inSelectedCategories)
        {
            // Returns true whatever the UI application state and the selected categories, so
            // availability never depends on the current selection.
            return true;
        }
    }


    /******************************************************************************/
    [Transaction(TransactionMode.Manual)]
    public class BRIVAVIAOpenBRIVAVIACommand : FHRevitCommand
    {
        /******************************************************************************/
        public BRIVAVIAOpenBRIVAVIACommand()
        {
            // Same pattern as BRIVAVIAOpenCBCCommand, with its own id, resource strings and
            // images.
            CommandId = "BRIVAVIA_OpenBRIVAVIA";
            CommandName = Resources.BRIVAVIA_CmdName_OpenBRIVAVIA;
            CommandImageFileName = "img\\goto_brivavia_logo_small.png";
            CommandLargeImageFileName = "img\\goto_brivavia_logo.png";
            CommandTooltip = Resources.BRIVAVIA_CmdToolTip_OpenBRIVAVIA;
        }

        /******************************************************************************/
        public override Result FHExecute(UIApplication inRvtUiApplication)
        {
            // Opens a second fixed web address and, like the other link command, changes nothing
            // in the Revit model.
            Process.Start("https://www.research-institute.example/");
            return Result.Succeeded;
        }

        /******************************************************************************/
        public override bool FHIsCommandAvailable(
          UIApplication inRvtUIApplication,
          CategorySet inSelectedCategories)
        {
            return true;
        }
    }

    /// <summary>
    /// External Command Application 
    /// All Plugin Commands will stemm from this class when a Revit session is launched
    /// This command will create a Ribbon Tab and a Ribbon Panel for the application, configure all buttons, and activate them when Revit is launched
    /// </summary> 
    public class BRIVAVIAApplication : IExternalApplication
    {
        /// <summary>
        /// Used as the tab title and as the helper's ApplicationName, and in the first two layouts
        /// also as the panel title.
        /// </summary>
        public const string sApplicationName = "Catalogue-Bois-Constructions";
        public const string sApplicationVariantName = "master";

        /// <summary>
        /// Created in OnStartup and reused by OnShutdown; it stays null until OnStartup has run.
        /// </summary>
        public FHRevitApplication mFHRevitapplication;

        /******************************************************************************/
        
        public Result OnShutdown(UIControlledApplication application)
        {
            // Relies on OnStartup having assigned mFHRevitapplication; the helper's own result is
            // passed back to Revit unchanged.
            return mFHRevitapplication.OnShutdown(application);

        }

        /******************************************************************************/
        public Result OnStartup(UIControlledApplication application)
        {
            // Create new instance of the Revit application helper
            mFHRevitapplication = new FHRevitApplication();

            // Get the id of the application assembly
            var assembly = Assembly.GetAssembly(typeof(BRIVAVIAApplication));

            // Application settings to run with revit
            FHApplicationSettings applicationSettings = new FHApplicationSettings();

            // The settings must be complete before the helper starts, because its OnStartup
            // receives them; the folder is the one this assembly was loaded from.
            applicationSettings.ApplicationFolderPath = Path.GetDirectoryName(assembly.Location); // return the .dll folder
            applicationSettings.ApplicationName = sApplicationName;
            applicationSettings.ApplicationVariantName = sApplicationVariantName;
            applicationSettings.ApplicationVendorName = "BRIVAVIA";
            applicationSettings.UseMyDocumentsApplicationFolder = false; // our config file are in the resources folder and usermessages are not written during applciation execution
            applicationSettings.UseVendorSubFolder = false; // our application folder name already have the name of the vendor

            // Startup fhRevit application
            if (mFHRevitapplication.OnStartup(application, applicationSettings) != Result.Succeeded)
            {
                // If the helper does not start, this returns Succeeded to Revit, yet none of the
                // ribbon, panels or managers below are set up.
                return Result.Succeeded;
            }
            
            // Create ribbon tab
            var ribbonTab = FHRevitRibbonTab.CreateRibbonTab(sApplicationName);
            // ThrowIfNull ends startup with an exception when the tab could not be created, before
            // any panel is added.
            FHException.ThrowIfNull(ribbonTab, "BRIVAVIAApplication.OnStartup : cannot create revit tab");
            // Selects one of three ribbon layouts; with the value 2 set here, each family of
            // elements gets its own panel on the tab.
            int uiVersion = 2; // 0 = buttons, 1 = split buttons, 2 = onglets
            // Create ribbon panel
            if (uiVersion == 0)
            {
                // Layout 0: a single panel holding plain buttons.
                var ribbonPanel = ribbonTab.CreatePanel(sApplicationName);
                FHException.ThrowIfNull(ribbonPanel, "BRIVAVIAApplication.OnStartup : cannot create revit panel");

                ribbonPanel.AddButtonCommand(new BRIVAVIAStartProject());
                ribbonPanel.AddButtonCommand(new BRIVAVIAOpenCBCCommand());
            }
            // Create split batches
            else if (uiVersion == 1)
            {
                var ribbonPanel = ribbonTab.CreatePanel(sApplicationName);
                FHException.ThrowIfNull(ribbonPanel, "BRIVAVIAApplication.OnStartup : cannot create revit panel");
                
                // Layout 1: walls and floors become pulldown buttons, each built from a command
                // group with an id, a label and small and large images, while the roof command
                // stays a plain button.
                FHRevitCommandGroup wallsCommandGroup = new FHRevitCommandGroup("brivavia_walls", "Murs", "img\\brivavia_murs_small.png", "img\\brivavia_murs.png");
                wallsCommandGroup.AddCommand(new Commands.BRIVAVIAStartExtWallConfigurator());
                wallsCommandGroup.AddCommand(new Commands.BRIVAVIAStartIntWallConfigurator());
                ribbonPanel.AddPulldownButtonGroup(wallsCommandGroup);

                FHRevitCommandGroup floorCommandGroup = new FHRevitCommandGroup("brivavia_floors", "Planchers", "img\\brivavia_planchers_interm_cmd_small.png", "img\\brivavia_planchers_interm_cmd.png");
                floorCommandGroup.AddCommand(new Commands.BRIVAVIAStartBaseFloorConfigurator());
                floorCommandGroup.AddCommand(new Commands.BRIVAVIAStartIntermediarFloorConfigurator());
                ribbonPanel.AddPulldownButtonGroup(floorCommandGroup);

                ribbonPanel.AddButtonCommand(new Commands.BRIVAVIAStartRoofConfigurator());
            }
            // Create onglets
            else if (uiVersion == 2)
            {
                // Layout 2: one panel each for walls, floors, roofs and materials, plus a panel
                // holding the BRIVAVIAOpenCBCCommand link button; panel titles are fixed strings.
                var wallsPanel = ribbonTab.CreatePanel("Murs");
                wallsPanel.AddButtonCommand(new Commands.BRIVAVIAStartExtWallConfigurator());
                wallsPanel.AddButtonCommand(new Commands.BRIVAVIAStartIntWallConfigurator());

                var floorPanel = ribbonTab.CreatePanel("Planchers");
                floorPanel.AddButtonCommand(new Commands.BRIVAVIAStartBaseFloorConfigurator());
                floorPanel.AddButtonCommand(new Commands.BRIVAVIAStartIntermediarFloorConfigurator());

                var roofPanel = ribbonTab.CreatePanel("Toitures");
                roofPanel.AddButtonCommand(new Commands.BRIVAVIAStartRoofConfigurator());

                // The structural wood and panel materials configurators share one panel.
                var materialPanel = ribbonTab.CreatePanel("Matériaux");
                materialPanel.AddButtonCommand(new Commands.BRIVAVIAStartStructuralWoodMaterialsConfigurator());
                materialPanel.AddButtonCommand(new Commands.BRIVAVIAStartPanelsMaterialsConfigurator());

                var urlPanel = ribbonTab.CreatePanel("WWW");
                urlPanel.AddButtonCommand(new BRIVAVIAOpenCBCCommand());
            }

            // This runs only after a successful helper startup and once the ribbon is built; Get
            // creates the configuration singleton if it does not exist yet.
            BRIVAVIAConfiguration.Get();
            BRIVAVIAPropertyManager.Get().Initialise();
            BRIVAVIAParoisManager.Get().Initialise();
            // Called last, once per startup, after the configuration and both managers are in
            // place.
            BRIVAVIABackEndManager.ManageNewVersion();

            return Result.Succeeded;
        }
    }
}
