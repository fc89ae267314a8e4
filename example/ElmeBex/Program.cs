/*
 * Starts an FHApplication, describes a label, two check boxes and a unit combo box, then fills the
 * built dialog's controls from the saved settings. On OK the choices are written back and the
 * settings file saved; either way the outcome goes to the console and a message box.
 */
using ElmeBex.Application;
using ElmeBex.UI.Datas;
using ElmeBex.UI.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ElmeBex.Example
{
    /// <summary>
    /// ElmeBex in a few lines: start an application (data folder, log, settings), ask the user for
    /// a few settings in an FHUISettingsDialog, keep them, and show the choice in an FHUIMessageBox.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Same order as the combo's display names, so a selected index maps straight to an id:
        /// index 1 (Centimetres) saves "cm".
        /// </summary>
        private static readonly string[] sUnitIds = { "mm", "cm", "m" };

        [STAThread]
        private static void Main()
        {
            var lApp = new FHApplication();
            lApp.Initialise(new FHApplication.FHApplicationSettings
            {
                ApplicationFolderPath = AppDomain.CurrentDomain.BaseDirectory,
                ApplicationName = "ElmeBexExample",
                ApplicationVariantName = "example",
            });
            FHSettings lSettings = lApp.Settings;

            // The dialog is built from descriptions; each description gets its control in mControl.
            var lGrid = FHUIControl.NewControlCheckBoxButton("Show grid", "grid", "ShowGrid");
            var lSnap = FHUIControl.NewControlCheckBoxButton("Snap to grid", "snap", "Snap");
            // The last argument is the initially selected id, from the saved "Unit" setting or
            // "mm" when none is stored.
            var lUnit = FHUIControl.NewControlComboBox("Unit", new[] { "Millimetres", "Centimetres", "Metres" }, sUnitIds,
                "unit", lSettings.FindOrCreateSettingString("Unit", "mm"));
            var lControls = new List<FHUIControl>
            {
                FHUIControl.NewControlLabel("Drawing options", "intro"),
                lGrid, lSnap, lUnit,
            };

            using (var lDialog = new FHUISettingsDialog("ElmeBex example settings", 668, 300, lControls))
            {
                // The controls are read inside the using block, after the dialog has been built
                // from the descriptions.
                CheckBox lGridBox = (CheckBox)lGrid.mControl, lSnapBox = (CheckBox)lSnap.mControl;
                // The combo box sits inside its own container; Single throws unless exactly one
                // ComboBox is there.
                ComboBox lUnitBox = lUnit.mControl.Controls.OfType<ComboBox>().Single();
                // Saved values are applied after construction, with grid on and snap off when
                // nothing is stored.
                lGridBox.Checked = lSettings.FindOrCreateSettingBool("ShowGrid", true);
                lSnapBox.Checked = lSettings.FindOrCreateSettingBool("Snap", false);

                string lMessage;
                if (lDialog.ShowDialog() == DialogResult.OK)
                {
                    lSettings.SetSetting("ShowGrid", lGridBox.Checked);
                    lSettings.SetSetting("Snap", lSnapBox.Checked);
                    // SelectedIndex is -1 when nothing is chosen; the stored unit then stays as it
                    // was.
                    if (lUnitBox.SelectedIndex >= 0)
                        lSettings.SetSetting("Unit", sUnitIds[lUnitBox.SelectedIndex]);
                    lSettings.Terminate(); // writes the settings file
                    // The unit is read back from the settings, so the message shows the id, such
                    // as "cm", not the display name.
                    lMessage = "You chose: grid " + (lGridBox.Checked ? "shown" : "hidden") + ", snapping "
                        + (lSnapBox.Checked ? "on" : "off") + ", unit " + lSettings.FindOrCreateSettingString("Unit") + ".";
                }
                else
                {
                    lMessage = "Cancelled: the settings are unchanged.";
                }

                Console.WriteLine(lMessage);
                // The settings file path is shown whether or not it was written.
                FHUIMessageBox.Show(lMessage + "\nSettings file: " + lSettings.ApplicationCurrentConfigFilePath, FHUIMessageBox.FHUIButtons.OK);
            }
        }
    }
}
