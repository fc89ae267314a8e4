/*
 * Shows a modal message box built from one designer layout. The static Show overloads create the
 * form, set its title and drop the buttons that the chosen FHUIButtons value does not need. They
 * then fill in the message and optional detail text and return the DialogResult from ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElmeBex.UI.Forms
{
    public partial class FHUIMessageBox : Form
    {
        /// <summary>
        /// Chooses which of the four designer buttons stay on the dialog; YesNoCancel keeps Yes, No
        /// and Cancel.
        /// </summary>
        public enum FHUIButtons
        {
            OK,
            OKCancel,
            YesNoCancel,
            YesNo
        }

        public FHUIMessageBox()
        {
            InitializeComponent();
        }

        public static DialogResult Show(string inContent, FHUIButtons inButtons = FHUIButtons.OK, string inTitle = "")
        {
            // An empty detail string makes the other overload remove the link and the detail box.
            return Show(inContent, "", inButtons, inTitle);
        }

        public static DialogResult Show(string inContent, string inAdvancedContent, FHUIButtons inButtons = FHUIButtons.OK, string inTitle = "")
        {
            FHUIMessageBox vMsgBox = new FHUIMessageBox();

            // The application name is the default title; a null, empty or whitespace-only inTitle
            // keeps it.
            vMsgBox.Text = ElmeBex.Application.FHApplication.sFHApplication.ApplicationName;
            if (!string.IsNullOrWhiteSpace(inTitle))
                vMsgBox.Text = inTitle;

            // Walks backwards because Remove shifts later indices; with OKCancel the panel holds
            // OK, Cancel, No, Yes at 0 to 3, so Yes and No go first while indices 1 and 0 still
            // point at Cancel and OK.
            for (int i = vMsgBox.flowLayoutPanel_Buttons.Controls.Count - 1; i >= 0; i--)
            {
                if (inButtons == FHUIButtons.OK)
                {
                    if (vMsgBox.flowLayoutPanel_Buttons.Controls[i].Name != "button_OK")
                        vMsgBox.flowLayoutPanel_Buttons.Controls.Remove(vMsgBox.flowLayoutPanel_Buttons.Controls[i]);
                }
                else if (inButtons == FHUIButtons.OKCancel)
                {
                    if (vMsgBox.flowLayoutPanel_Buttons.Controls[i].Name != "button_OK" &&
                        vMsgBox.flowLayoutPanel_Buttons.Controls[i].Name != "button_Cancel")
                        vMsgBox.flowLayoutPanel_Buttons.Controls.Remove(vMsgBox.flowLayoutPanel_Buttons.Controls[i]);
                }
                else if (inButtons == FHUIButtons.YesNo)
                {
                    if (vMsgBox.flowLayoutPanel_Buttons.Controls[i].Name != "button_Yes" &&
                        vMsgBox.flowLayoutPanel_Buttons.Controls[i].Name != "button_No")
                        vMsgBox.flowLayoutPanel_Buttons.Controls.Remove(vMsgBox.flowLayoutPanel_Buttons.Controls[i]);
                }
                else if (inButtons == FHUIButtons.YesNoCancel)
                {
                    if (vMsgBox.flowLayoutPanel_Buttons.Controls[i].Name == "button_OK")
                        vMsgBox.flowLayoutPanel_Buttons.Controls.Remove(vMsgBox.flowLayoutPanel_Buttons.Controls[i]);
                }
            }

            vMsgBox.label_Content.Text = inContent;
            vMsgBox.textBox_AdvancedContent.Text = inAdvancedContent;
            // Whitespace-only detail counts as none, so both the link and the box leave the
            // content panel.
            if (string.IsNullOrWhiteSpace(vMsgBox.textBox_AdvancedContent.Text))
            {
                vMsgBox.flowLayoutPanel_Content.Controls.Remove(vMsgBox.textBox_AdvancedContent);
                vMsgBox.flowLayoutPanel_Content.Controls.Remove(vMsgBox.linkLabel_AdvancedContent);
            }

            // The result is the DialogResult of the clicked button; closing the window gives
            // Cancel. The dialog is disposed once answered.
            DialogResult lResult = vMsgBox.ShowDialog();
            vMsgBox.Dispose();
            return lResult;
        }

        private void linkLabel_AdvancedContent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The box starts visible, so the first click hides it.
            textBox_AdvancedContent.Visible = !textBox_AdvancedContent.Visible;
        }

        private void FHUIMessageBox_Load(object sender, EventArgs e)
        {

        }
    }
}
