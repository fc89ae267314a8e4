/*
 * Adds Revit ribbon commands that each open one shared, modeless configuration window preset to a
 * different parois kind. Each concrete command sets its ribbon id, name, icons and tooltip in its
 * constructor, and its FHExecute passes its parois id and command name to the base class's
 * OpenConfigurator. The window is kept in a static field shared by every command, so launching a
 * second command while the window is open reuses that same instance. Closing the window clears the
 * field, so the next launch builds a new one.
 */
using Autodesk.Revit.Attributes;

using Autodesk.Revit.UI;
using System.Windows.Media.Imaging;
using ElmeBex.IO;
using ElmeBex.Quality;
using RevitUtilities.Commands;
using System;
using Autodesk.Revit.DB;
using System.IO;
using System.Windows.Interop;

namespace BRIVAVIA.Commands
{
  /// <summary>
  /// Base class holding the shared dialog and the opening logic; subclasses differ only in ribbon
  /// metadata and the parois id they pass in.
  /// </summary>
  public abstract class BRIVAVIAStartConfigurator : FHRevitCommand
  {
    /// <summary>
    /// The single configurator window shared by all commands; it stays null until the first launch
    /// and returns to null whenever the window closes.
    /// </summary>
    public static BRIVAVIA.Dialogs.BRIVAVIA_Configurator2 sCurrentDlg = null;


    public BRIVAVIAStartConfigurator() : base() { }


    /// <summary>
    /// Builds the window if none exists, then re-owns it, retitles it, switches it to the requested
    /// parois kind, sets its icon and shows it without blocking Revit. Because the instance is
    /// reused, calling this while the window is open changes that open window's kind and title.
    /// </summary>
    protected void OpenConfigurator(string inParoisId, UIApplication inRvtUiApplication, string inWindowsTitle)
    {
      // Wraps the whole opening sequence in a workflow whose label carries the parois id, for
      // example "...for parois" followed by the wall id.
      using (new FHWorkflow("Opening brivavia configuration dialog for parois " + inParoisId, false))
      {
        // A new window is needed after every close, because a closed WPF window cannot be shown
        // again.
        if (sCurrentDlg == null)
          sCurrentDlg = new BRIVAVIA.Dialogs.BRIVAVIA_Configurator2();

        // Finds the WPF root of Revit's main window from its native handle so the dialog can be
        // owned by Revit. If that root is not a Window, the "as" cast gives null and the dialog
        // has no owner.
        HwndSource hwndSource = HwndSource.FromHwnd(inRvtUiApplication.MainWindowHandle);
        System.Windows.Window owner = hwndSource.RootVisual as System.Windows.Window;

        sCurrentDlg.Owner = owner;
        // Each call adds another handler; every one of them only sets the field to null.
        sCurrentDlg.Closed += SCurrentDlg_Closed;
        sCurrentDlg.ForceParoisKind(inParoisId);
        sCurrentDlg.Title = inWindowsTitle;

        FHPath.AssemblyPath(this.GetType());

        // The icon file is resolved under the application's resources folder, so it must exist at
        // img\ there.
        string img_path = Path.Combine(FHPath.ApplicationResourcesFolderPath(), @"img\goto_catalogue-bois-constructions-logo.png");

        var icon = new BitmapImage(new Uri(img_path));
        sCurrentDlg.Icon = icon;
        sCurrentDlg.Show();
      }
    }


    /// <summary>
    /// Resetting the static here is what forces the next OpenConfigurator call to construct a new
    /// window.
    /// </summary>
    private void SCurrentDlg_Closed(object sender, EventArgs e)
    {
      sCurrentDlg = null;
    }
  }

  //////////////////////////////////////////////
  [TransactionAttribute(TransactionMode.Manual)]
  public class BRIVAVIAStartExtWallConfigurator : BRIVAVIAStartConfigurator
  {
    /// <summary>
    /// Sets the ribbon button id, the localized name and tooltip, and the small and large icon
    /// paths for the exterior wall command.
    /// </summary>
    public BRIVAVIAStartExtWallConfigurator() : base()
    {
      CommandId = "BRIVAVIA_StartExtWallConfiguratorId";
      CommandName = Properties.Resources.BRIVAVIA_CmdName_StartExtWallConfigurator;
      CommandImageFileName = @"img\brivavia_ext_murs_cmd_small.png";
      CommandLargeImageFileName = @"img\brivavia_ext_murs_cmd.png";
      CommandTooltip = Properties.Resources.BRIVAVIA_CmdTooltip_StartExtWallConfigurator;
    }


    /// <summary>
    /// Opens the shared window on the exterior wall kind, using the command name as the title. It
    /// reports success as soon as the window is shown, because the window is modeless.
    /// </summary>
    public override Result FHExecute(UIApplication inRvtUiApplication)
    {
      OpenConfigurator(BRIVAVIAParoisManager.sExteriorWallID, inRvtUiApplication, CommandName);
      return Result.Succeeded;
    }


    /// <summary>
    /// Enabled only when a document is active and it is a project, not a family document.
    /// </summary>
    public override bool FHIsCommandAvailable(UIApplication inRvtUIApplication, CategorySet inSelectedCategories)
    {
      return inRvtUIApplication.ActiveUIDocument != null && !inRvtUIApplication.ActiveUIDocument.Document.IsFamilyDocument;
    }
  }


  //////////////////////////////////////////////
  [TransactionAttribute(TransactionMode.Manual)]
  public class BRIVAVIAStartIntWallConfigurator : BRIVAVIAStartConfigurator
  {
    /// <summary>
    /// Ribbon metadata for the interior wall command.
    /// </summary>
    public BRIVAVIAStartIntWallConfigurator() : base()
    {
      CommandId = "BRIVAVIA_StartIntWallConfiguratorId";
      CommandName = Properties.Resources.BRIVAVIA_CmdName_StartIntWallConfigurator;
      CommandImageFileName = @"img\brivavia_int_murs_cmd_small.png";
      CommandLargeImageFileName = @"img\brivavia_int_murs_cmd.png";
      CommandTooltip = Properties.Resources.BRIVAVIA_CmdTooltip_StartIntWallConfigurator;
    }


    /// <summary>
    /// Opens the shared window on the interior wall kind.
    /// </summary>
    public override Result FHExecute(UIApplication inRvtUiApplication)
    {
      OpenConfigurator(BRIVAVIAParoisManager.sInteriorWallID, inRvtUiApplication, CommandName);
      return Result.Succeeded;
    }


    public override bool FHIsCommandAvailable(UIApplication inRvtUIApplication, CategorySet inSelectedCategories)
    {
      return inRvtUIApplication.ActiveUIDocument != null && !inRvtUIApplication.ActiveUIDocument.Document.IsFamilyDocument;
    }
  }


  //////////////////////////////////////////////
  [TransactionAttribute(TransactionMode.Manual)]
  public class BRIVAVIAStartIntermediarFloorConfigurator : BRIVAVIAStartConfigurator
  {
    /// <summary>
    /// Ribbon metadata for the intermediate floor command.
    /// </summary>
    public BRIVAVIAStartIntermediarFloorConfigurator() : base()
    {
      CommandId = "BRIVAVIA_StartIntermediarFloorConfiguratorId";
      CommandName = Properties.Resources.BRIVAVIA_CmdName_StartIntermediarFloorConfigurator;
      CommandImageFileName = @"img\brivavia_planchers_interm_cmd_small.png";
      CommandLargeImageFileName = @"img\brivavia_planchers_interm_cmd.png";
      CommandTooltip = Properties.Resources.BRIVAVIA_CmdTooltip_StartIntermediarFloorConfigurator;
    }


    /// <summary>
    /// Opens the shared window on the intermediate floor kind.
    /// </summary>
    public override Result FHExecute(UIApplication inRvtUiApplication)
    {
      OpenConfigurator(BRIVAVIAParoisManager.sIntermediarFloorID, inRvtUiApplication, CommandName);
      return Result.Succeeded;
    }


    public override bool FHIsCommandAvailable(UIApplication inRvtUIApplication, CategorySet inSelectedCategories)
    {
      return inRvtUIApplication.ActiveUIDocument != null && !inRvtUIApplication.ActiveUIDocument.Document.IsFamilyDocument;
    }
  }


  //////////////////////////////////////////////
  [TransactionAttribute(TransactionMode.Manual)]
  public class BRIVAVIAStartBaseFloorConfigurator : BRIVAVIAStartConfigurator
  {
    /// <summary>
    /// Ribbon metadata for the base floor command.
    /// </summary>
    public BRIVAVIAStartBaseFloorConfigurator() : base()
    {
      CommandId = "BRIVAVIA_StartBaseFloorConfiguratorId";
      CommandName = Properties.Resources.BRIVAVIA_CmdName_StartBaseFloorConfigurator;
      CommandImageFileName = @"img\brivavia_planchers_bas_cmd_small.png";
      CommandLargeImageFileName = @"img\brivavia_planchers_bas_cmd.png";
      CommandTooltip = Properties.Resources.BRIVAVIA_CmdTooltip_StartBaseFloorConfigurator;
    }


    /// <summary>
    /// Opens the shared window on the base floor kind.
    /// </summary>
    public override Result FHExecute(UIApplication inRvtUiApplication)
    {
      OpenConfigurator(BRIVAVIAParoisManager.sBaseFloorID, inRvtUiApplication, CommandName);
      return Result.Succeeded;
    }


    public override bool FHIsCommandAvailable(UIApplication inRvtUIApplication, CategorySet inSelectedCategories)
    {
      return inRvtUIApplication.ActiveUIDocument != null && !inRvtUIApplication.ActiveUIDocument.Document.IsFamilyDocument;
    }
  }


  //////////////////////////////////////////////
  [TransactionAttribute(TransactionMode.Manual)]
  public class BRIVAVIAStartRoofConfigurator : BRIVAVIAStartConfigurator
  {
    /// <summary>
    /// Ribbon metadata for the roof command.
    /// </summary>
    public BRIVAVIAStartRoofConfigurator() : base() 
    {
      CommandId = "BRIVAVIA_StartRoofConfiguratorId";
      CommandName = Properties.Resources.BRIVAVIA_CmdName_StartRoofConfigurator;
      CommandImageFileName = @"img\brivavia_roof_cmd_small.png";
      CommandLargeImageFileName = @"img\brivavia_roof_cmd.png";
      CommandTooltip = Properties.Resources.BRIVAVIA_CmdTooltip_StartRoofConfigurator;
    }


    /// <summary>
    /// Opens the shared window on the roof kind.
    /// </summary>
    public override Result FHExecute(UIApplication inRvtUiApplication)
    {
      OpenConfigurator(BRIVAVIAParoisManager.sRoofId, inRvtUiApplication, CommandName);
      return Result.Succeeded;
    }


    public override bool FHIsCommandAvailable(UIApplication inRvtUIApplication, CategorySet inSelectedCategories)
    {
      return inRvtUIApplication.ActiveUIDocument != null && !inRvtUIApplication.ActiveUIDocument.Document.IsFamilyDocument;
    }
  }


  //////////////////////////////////////////////
  [TransactionAttribute(TransactionMode.Manual)]
  public class BRIVAVIAStartStructuralWoodMaterialsConfigurator : BRIVAVIAStartConfigurator
  {
    /// <summary>
    /// Ribbon metadata for the structural wood materials command; its tooltip resource key is
    /// spelled "CmdToolTip".
    /// </summary>
    public BRIVAVIAStartStructuralWoodMaterialsConfigurator() : base()
    {
      CommandId = "BRIVAVIA_StartStructuralWoodMaterialsConfiguratorId";
      CommandName = Properties.Resources.BRIVAVIA_CmdName_StartStructuralWoodMaterialsConfigurator;
      CommandImageFileName = @"img\brivavia_structural_wood_materials_cmd_small.png";
      CommandLargeImageFileName = @"img\brivavia_structural_wood_materials_cmd.png";
      CommandTooltip = Properties.Resources.BRIVAVIA_CmdToolTip_StartStructuralWoodMaterialsConfigurator;
    }


    /// <summary>
    /// Opens the shared window on the structural wood materials kind.
    /// </summary>
    public override Result FHExecute(UIApplication inRvtUiApplication)
    {
      OpenConfigurator(BRIVAVIAParoisManager.sStructuralWoodMaterialsId, inRvtUiApplication, CommandName);
      return Result.Succeeded;
    }


    public override bool FHIsCommandAvailable(UIApplication inRvtUIApplication, CategorySet inSelectedCategories)
    {
      return inRvtUIApplication.ActiveUIDocument != null && !inRvtUIApplication.ActiveUIDocument.Document.IsFamilyDocument;
    }
  }


  //////////////////////////////////////////////
  [TransactionAttribute(TransactionMode.Manual)]
  public class BRIVAVIAStartPanelsMaterialsConfigurator : BRIVAVIAStartConfigurator
  {
    /// <summary>
    /// Ribbon metadata for the panels materials command.
    /// </summary>
    public BRIVAVIAStartPanelsMaterialsConfigurator() : base()
    {
      CommandId = "BRIVAVIA_StartPanelsMaterialsConfiguratorId";
      CommandName = Properties.Resources.BRIVAVIA_CmdName_StartPanelsMaterialsConfigurator;
      CommandImageFileName = @"img\brivavia_panels_materials_cmd_small.png";
      CommandLargeImageFileName = @"img\brivavia_panels_materials_cmd.png";
      CommandTooltip = Properties.Resources.BRIVAVIA_CmdTooltip_StartPanelsMaterialsConfigurator;
    }


    /// <summary>
    /// Opens the shared window on the panels materials kind.
    /// </summary>
    public override Result FHExecute(UIApplication inRvtUiApplication)
    {
      OpenConfigurator(BRIVAVIAParoisManager.sPanelsMaterialsId, inRvtUiApplication, CommandName);
      return Result.Succeeded;
    }


    /// <summary>
    /// Same project-document-only availability rule as the other commands.
    /// </summary>
    public override bool FHIsCommandAvailable(UIApplication inRvtUIApplication, CategorySet inSelectedCategories)
    {
      return inRvtUIApplication.ActiveUIDocument != null && !inRvtUIApplication.ActiveUIDocument.Document.IsFamilyDocument;
    }
  }
}
