/*
 * Applies one or more solutions to the active Revit document as an FHTask. Either constructor
 * stores the solutions to apply along with a second solution argument. Execute wraps the active
 * document in a BRIVAVIADocument, applies each solution in list order, and then asks the open
 * configurator dialog, if any, to refresh its solutions. Id and Name return fixed strings that
 * identify the task.
 */
using System.Collections.Generic;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;

using RevitUtilities.App;
using RevitUtilities.Tasks;

namespace BRIVAVIA
{
    /******************************************************************************/
    public class TaskApplySolution : FHTask
    {
        /// <summary>
        /// The order of this list is the order in which Execute applies the solutions.
        /// </summary>
        List<BRIVAVIASolution> mSolutions;
        BRIVAVIASolution mOtherBug;
        /******************************************************************************/
        public TaskApplySolution(BRIVAVIASolution inSolution, BRIVAVIASolution inOtherBug)
        {
            mSolutions = new List<BRIVAVIASolution>();
            mSolutions.Add(inSolution);
            mOtherBug = inOtherBug;
        }

        /******************************************************************************/
        public TaskApplySolution(List<BRIVAVIASolution> inSolutions, BRIVAVIASolution inOtherBug)
        {
            // Keeps the caller's list reference, so changes the caller makes to that list before
            // Execute runs are seen here.
            mSolutions = inSolutions;
            mOtherBug = inOtherBug;
        }

        /******************************************************************************/
        public override void Execute(
          UIApplication inRvtUIApplication)
        {
            // The document comes from the static FHRevitApplication.sRevitApplication rather than
            // from the inRvtUIApplication argument, and an open active document is assumed.
            BRIVAVIADocument doc = new BRIVAVIADocument(FHRevitApplication.sRevitApplication.mRvtUIApplication.ActiveUIDocument.Document);

            foreach (BRIVAVIASolution solution in mSolutions)
            {
                doc.ApplySolution(solution);
            }

            // The refresh happens only when a dialog is recorded in sCurrentDlg, and only after
            // every solution has been applied.
            if (Commands.BRIVAVIAStartConfigurator.sCurrentDlg != null)
            {
                Commands.BRIVAVIAStartConfigurator.sCurrentDlg.UpdateSolutions();
            }

        }

        /******************************************************************************/
        public override string Id()
        {
            return "BRIVAVIA_InsertSolution";
        }

        /******************************************************************************/
        public override string Name()
        {
            return "BRIVAVIA Insert Solution";
        }
    }
}
