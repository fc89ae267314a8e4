/*
 * Builds a settings form from a list of control descriptors: the designer part adds OK and Cancel,
 * then the constructor places one generated control per top-level descriptor in successive rows of
 * a single-column table panel sized to the requested dialog size. InitFromFHUIControl turns each
 * descriptor into a Windows Forms control, recursing into groups, and records the result in the
 * descriptor's mControl.
 */
using ElmeBex.UI.Datas;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ElmeBex.UI.Forms
{
    public partial class FHUISettingsDialog : Form
    {
        public FHUISettingsDialog(string inDialogTitle, int inWidth, int inHeight, List<FHUIControl> inControls)
        {
            // Must run first: it creates the OK and Cancel buttons and sets a 668 by 300 client
            // size that the later ClientSize assignment changes.
            InitializeComponent();
            SuspendLayout();
            mMainPanel = new TableLayoutPanel();
            mMainPanel.SuspendLayout();
            mMainPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            mMainPanel.Location = new Point(0, 0);
            mMainPanel.Size = new Size(inWidth, inHeight);
            mMainPanel.Name = "FHUISettingsDialog.MainPanel";
            mMainPanel.ColumnCount = 1;
            // One row per top-level descriptor plus one extra.
            mMainPanel.RowCount = inControls.Count + 1;
            mMainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            mMainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            // Despite its name this counts rows: each control goes into column 0 of the next row,
            // so three descriptors fill rows 0 to 2.
            int columnCounter = 0;
            foreach (FHUIControl c in inControls)
            {
                Control element = InitFromFHUIControl(c, inWidth, inHeight);
                mMainPanel.Controls.Add(element, 0, columnCounter);
                columnCounter++;
            }
            Name = inDialogTitle;
            Text = inDialogTitle;

            // The dialog takes its size before the panel is added, so the panel's anchors keep it filling the dialog.
            this.ClientSize = new System.Drawing.Size(inWidth, inHeight);
            Controls.Add(mMainPanel);

            mMainPanel.ResumeLayout(false);
            mMainPanel.PerformLayout();
            // Layout is suspended on the form and panel first and resumed last, so sizing happens
            // once after all children are added: the anchored OK and Cancel buttons move to the new size.
            ResumeLayout(true);
        }

        /// <summary>
        /// Builds the control for one descriptor and stores it in mControl, so nested descriptors
        /// inside a group also end up with their own controls.
        /// </summary>
        private static Control InitFromFHUIControl(FHUIControl inControl, int inWidth, int inHeight)
        {
            Control ctrl = null;
            switch (inControl.mControlType)
            {
                case FHUIControl.FHControlType.kGroup:
                    {
                        GroupBox result = new GroupBox();
                        result.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
                        result.Name = inControl.mBaseControlId;
                        result.Text = inControl.mLabel;
                        // Child controls are stacked one under the other, below the group's caption.
                        int lTop = 19;
                        foreach (FHUIControl subCtrl in inControl.mSubControls)
                        {
                            Control lChild = InitFromFHUIControl(subCtrl, inWidth, inHeight);
                            // Children start at x 6 and stack by height, e.g. children 23 and 24
                            // pixels tall sit at y 19 and 42.
                            lChild.Location = new Point(6, lTop);
                            lTop += lChild.Height;
                            result.Controls.Add(lChild);
                        }
                        ctrl = result;
                    }
                    break;
                case FHUIControl.FHControlType.kComboBox:
                    {
                        // Label and combo box sit side by side in a flow panel; the panel, not the
                        // combo box, gets the descriptor's id as its Name.
                        FlowLayoutPanel flp = new FlowLayoutPanel();
                        flp.FlowDirection = FlowDirection.LeftToRight;
                        flp.Name = inControl.mBaseControlId;
                        Label lbl = new Label();
                        lbl.Text = inControl.mLabel;
                        flp.Controls.Add(lbl);
                        ComboBox cb = new ComboBox();
                        // The user can pick only listed entries, not type free text.
                        cb.DropDownStyle = ComboBoxStyle.DropDownList;
                        int index = -1;
                        for (int counter = 0; counter < inControl.mCBControlLabels.Count; counter++)
                        {
                            cb.Items.Add(new FHCBItem(inControl.mCBControlLabels[counter], inControl.mCBControlIds[counter]));
                            // If ids repeat, the last match wins; with no match the box starts
                            // with no selection.
                            if (inControl.mCBCurrentValue == inControl.mCBControlIds[counter])
                            {
                                index = counter;
                            }
                        }
                        if (index >= 0)
                        {
                            cb.SelectedIndex = index;
                        }
                        flp.Controls.Add(cb);
                        ctrl = flp;
                    }
                    break;
                case FHUIControl.FHControlType.kLabel:
                    // The simple kinds map directly to one control carrying the descriptor's label
                    // and id.
                    ctrl = new Label { Text = inControl.mLabel, Name = inControl.mBaseControlId };
                    break;
                case FHUIControl.FHControlType.kCheckBoxButton:
                    ctrl = new CheckBox { Text = inControl.mLabel, Name = inControl.mBaseControlId };
                    break;
                case FHUIControl.FHControlType.kRadioButton:
                    ctrl = new RadioButton { Text = inControl.mLabel, Name = inControl.mBaseControlId };
                    break;
                default:
                    break;
            }
            inControl.mControl = ctrl;
            return ctrl;
        }

        /// <summary>
        /// Combo box entry pairing a shown label with its id; ToString supplies the text the
        /// ComboBox displays.
        /// </summary>
        private class FHCBItem
        {
            public FHCBItem(string inName, string inId)
            {
                mName = inName; mId = inId;
            }
            public string mName;
            public string mId;

            public override string ToString()
            {
                return mName;
            }
        }
        /// <summary>
        /// Created in the constructor; holds the generated controls in rows.
        /// </summary>
        TableLayoutPanel mMainPanel;
    }
}
