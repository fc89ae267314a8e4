/*
 * Creates the OK and Cancel buttons, anchored bottom-right, each carrying its own DialogResult.
 */
using System.Windows.Forms;

namespace ElmeBex.UI.Forms
{
    public partial class FHUISettingsDialog : Form
    {
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.Button button_ok;

        private void InitializeComponent()
        {
            button_cancel = new System.Windows.Forms.Button();
            button_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // button_cancel
            button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            button_cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button_cancel.Location = new System.Drawing.Point(581, 265);
            button_cancel.Name = "button_cancel";
            button_cancel.Size = new System.Drawing.Size(75, 23);
            button_cancel.TabIndex = 0;
            button_cancel.Text = "Cancel";
            button_cancel.UseVisualStyleBackColor = true;
            // button_ok
            button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            button_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button_ok.Location = new System.Drawing.Point(500, 265);
            button_ok.Name = "button_ok";
            button_ok.Size = new System.Drawing.Size(75, 23);
            button_ok.TabIndex = 1;
            button_ok.Text = "OK";
            button_ok.UseVisualStyleBackColor = true;
            // FHUISettingsDialog
            ClientSize = new System.Drawing.Size(668, 300);
            Controls.Add(button_ok);
            Controls.Add(button_cancel);
            Name = "FHUISettingsDialog";
            ResumeLayout(false);
        }
    }
}
