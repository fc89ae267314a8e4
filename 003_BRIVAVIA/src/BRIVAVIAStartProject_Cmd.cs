/*
 * Defines Revit ribbon commands that open a modeless WPF configurator dialog, sharing one dialog
 * instance through a static field. The base command creates the dialog only when none is open,
 * attaches it to Revit's main window and shows it. The Closed handler clears the field so the next
 * run builds a fresh dialog. Two subclasses register the same behaviour under separate command
 * ids, with the id appended to the display name so their buttons differ.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIVAVIA.Dialogs;
using ElmeBex.Quality;
using RevitUtilities.Commands;
using System;
using System.Windows;
using System.Windows.Interop;

namespace BRIVAVIA
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class BRIVAVIAStartProject3 : BRIVAVIAStartProject
    {
        public BRIVAVIAStartProject3()
        {
            CommandId = "BRIVAVIA_StartProjectId3";
            // The resource name plus this id gives the button a label distinct from the base
            // command's.
            CommandName = Properties.Resources.BRIVAVIA_CmdName_StartProject + "BRIVAVIA_StartProjectId3";
            CommandImageFileName = "img\\catalogue-bois-constructions-logo_small.png";
            CommandLargeImageFileName = "img\\catalogue-bois-constructions-logo.png";
            CommandTooltip = Properties.Resources.BRIVAVIA_CmdToolTip_StartProject;
        }
    }

    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class BRIVAVIAStartProject2 : BRIVAVIAStartProject
    {
        public BRIVAVIAStartProject2()
        {
            CommandId = "BRIVAVIA_StartProjectId2";
            CommandName = Properties.Resources.BRIVAVIA_CmdName_StartProject + "BRIVAVIA_StartProjectId2";
            CommandImageFileName = "img\\catalogue-bois-constructions-logo_small.png";
            CommandLargeImageFileName = "img\\catalogue-bois-constructions-logo.png";
            CommandTooltip = Properties.Resources.BRIVAVIA_CmdToolTip_StartProject;
        }
    }

    /// <summary>
    /// All three command classes inherit the static dialog field, so whichever button is pressed
    /// works with the same single dialog.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class BRIVAVIAStartProject : RevitUtilities.Commands.FHRevitCommand
    {
        /// <summary>
        /// Currently open configurator dialog, null if none
        /// </summary>
        public static BRIVAVIA_Configurator2 sCurrentDlg = null;

        /// <summary>
        /// new BRIVAVIAStartProject()
        /// </summary>
        public BRIVAVIAStartProject()
        {
            CommandId = "BRIVAVIA_StartProjectId";
            CommandName = Properties.Resources.BRIVAVIA_CmdName_StartProject;
            CommandImageFileName = "img\\catalogue-bois-constructions-logo_small.png";
            CommandLargeImageFileName = "img\\catalogue-bois-constructions-logo.png";
            CommandTooltip = Properties.Resources.BRIVAVIA_CmdToolTip_StartProject;
        }

        /// <summary>
        /// Execute command
        /// Creates the configurator dialog if it doesn't exist and shows it
        /// with the main window as owner.
        /// </summary>
        public override Result FHExecute(UIApplication inRvtUiApplication)
        {
            using (FHWorkflow f = new FHWorkflow("Opening brivavia configuration dialog", false))
            {
                // A dialog that is still open is reused; a new instance is only created after its
                // Closed event has reset the field.
                if (sCurrentDlg == null)
                {
                    sCurrentDlg = new BRIVAVIA_Configurator2();
                }

                // The as cast yields null when the root visual is not a WPF Window, which leaves
                // the dialog without an owner.
                Window owner = HwndSource.FromHwnd(inRvtUiApplication.MainWindowHandle).RootVisual as Window;
                sCurrentDlg.Owner = owner;
                sCurrentDlg.Closed += SCurrentDlg_Closed;
                // Show returns at once, so the command finishes while the dialog stays open
                // alongside Revit.
                sCurrentDlg.Show();
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        private void SCurrentDlg_Closed(object sender, EventArgs e)
        {
            // Clearing the field lets the next execution create a new dialog, since a closed WPF
            // window cannot be shown again.
            sCurrentDlg = null;
        }

        /// <summary>
        /// returns true if command can be executed (ok)
        /// </summary>
        public override bool FHIsCommandAvailable(Autodesk.Revit.UI.UIApplication inRvtUIApplication, CategorySet inSelectedCategories)
        {
            // Available only with an open project document; family documents and having no active
            // document both disable the command.
            return inRvtUIApplication.ActiveUIDocument != null && !inRvtUIApplication.ActiveUIDocument.Document.IsFamilyDocument;
        }
    }
}
