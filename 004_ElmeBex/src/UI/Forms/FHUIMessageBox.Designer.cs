namespace ElmeBex.UI.Forms
{
    partial class FHUIMessageBox
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel_Buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Yes = new System.Windows.Forms.Button();
            this.button_No = new System.Windows.Forms.Button();
            this.flowLayoutPanel_Content = new System.Windows.Forms.FlowLayoutPanel();
            this.label_Content = new System.Windows.Forms.Label();
            this.linkLabel_AdvancedContent = new System.Windows.Forms.LinkLabel();
            this.textBox_AdvancedContent = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel_Buttons.SuspendLayout();
            this.flowLayoutPanel_Content.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel_Buttons
            // 
            this.flowLayoutPanel_Buttons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_OK);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_Cancel);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_No);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_Yes);
            this.flowLayoutPanel_Buttons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel_Buttons.Location = new System.Drawing.Point(0, 357);
            this.flowLayoutPanel_Buttons.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel_Buttons.Name = "flowLayoutPanel_Buttons";
            this.flowLayoutPanel_Buttons.Size = new System.Drawing.Size(886, 37);
            this.flowLayoutPanel_Buttons.TabIndex = 0;
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(808, 3);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 31);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(727, 3);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 31);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_Yes
            // 
            this.button_Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.button_Yes.Location = new System.Drawing.Point(565, 3);
            this.button_Yes.Name = "button_Yes";
            this.button_Yes.Size = new System.Drawing.Size(75, 31);
            this.button_Yes.TabIndex = 3;
            this.button_Yes.Text = "Yes";
            this.button_Yes.UseVisualStyleBackColor = true;
            // 
            // button_No
            // 
            this.button_No.DialogResult = System.Windows.Forms.DialogResult.No;
            this.button_No.Location = new System.Drawing.Point(646, 3);
            this.button_No.Name = "button_No";
            this.button_No.Size = new System.Drawing.Size(75, 31);
            this.button_No.TabIndex = 2;
            this.button_No.Text = "No";
            this.button_No.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel_Content
            // 
            this.flowLayoutPanel_Content.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel_Content.Controls.Add(this.label_Content);
            this.flowLayoutPanel_Content.Controls.Add(this.linkLabel_AdvancedContent);
            this.flowLayoutPanel_Content.Controls.Add(this.textBox_AdvancedContent);
            this.flowLayoutPanel_Content.Controls.Add(this.flowLayoutPanel_Buttons);
            this.flowLayoutPanel_Content.Location = new System.Drawing.Point(12, 12);
            this.flowLayoutPanel_Content.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel_Content.Name = "flowLayoutPanel_Content";
            this.flowLayoutPanel_Content.Size = new System.Drawing.Size(893, 394);
            this.flowLayoutPanel_Content.TabIndex = 1;
            // 
            // label_Content
            // 
            this.label_Content.AutoSize = true;
            this.flowLayoutPanel_Content.SetFlowBreak(this.label_Content, true);
            this.label_Content.Location = new System.Drawing.Point(3, 0);
            this.label_Content.Name = "label_Content";
            this.label_Content.Size = new System.Drawing.Size(51, 20);
            this.label_Content.TabIndex = 0;
            this.label_Content.Text = "label1";
            // 
            // linkLabel_AdvancedContent
            // 
            this.linkLabel_AdvancedContent.AutoSize = true;
            this.flowLayoutPanel_Content.SetFlowBreak(this.linkLabel_AdvancedContent, true);
            this.linkLabel_AdvancedContent.Location = new System.Drawing.Point(3, 20);
            this.linkLabel_AdvancedContent.Name = "linkLabel_AdvancedContent";
            this.linkLabel_AdvancedContent.Size = new System.Drawing.Size(74, 20);
            this.linkLabel_AdvancedContent.TabIndex = 1;
            this.linkLabel_AdvancedContent.TabStop = true;
            this.linkLabel_AdvancedContent.Text = "Avancé...";
            this.linkLabel_AdvancedContent.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_AdvancedContent_LinkClicked);
            // 
            // textBox_AdvancedContent
            // 
            this.textBox_AdvancedContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel_Content.SetFlowBreak(this.textBox_AdvancedContent, true);
            this.textBox_AdvancedContent.Location = new System.Drawing.Point(3, 43);
            this.textBox_AdvancedContent.Multiline = true;
            this.textBox_AdvancedContent.Name = "textBox_AdvancedContent";
            this.textBox_AdvancedContent.ReadOnly = true;
            this.textBox_AdvancedContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_AdvancedContent.Size = new System.Drawing.Size(883, 311);
            this.textBox_AdvancedContent.TabIndex = 2;
            // 
            // FHUIMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(917, 415);
            this.Controls.Add(this.flowLayoutPanel_Content);
            this.Name = "FHUIMessageBox";
            this.Text = "FHUIMessageBox";
            this.Load += new System.EventHandler(this.FHUIMessageBox_Load);
            this.flowLayoutPanel_Buttons.ResumeLayout(false);
            this.flowLayoutPanel_Content.ResumeLayout(false);
            this.flowLayoutPanel_Content.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Buttons;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Yes;
        private System.Windows.Forms.Button button_No;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Content;
        private System.Windows.Forms.Label label_Content;
        private System.Windows.Forms.LinkLabel linkLabel_AdvancedContent;
        private System.Windows.Forms.TextBox textBox_AdvancedContent;
    }
}
