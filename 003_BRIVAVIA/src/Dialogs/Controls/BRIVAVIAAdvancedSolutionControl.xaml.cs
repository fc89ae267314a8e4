/*
 * Shows one solution as a list of labelled property values with a preview image, and raises
 * SolutionApplied when its import button is clicked. SetData stores the solution in mSolution and
 * rebuilds the property rows. OpenAdvancedSolution draws the preview from that stored solution, so
 * SetData should run first. The mouse-move handler and the import button also read mSolution. The
 * preview is generated once and cached in mPreview.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace BRIVAVIA.Dialogs.Controls
{
    public partial class BRIVAVIAAdvancedSolutionControl : UserControl
    {
        public delegate void SolutionAppliedEvent(BRIVAVIASolution inSolution);
        /// <summary>
        /// Raised by the import button with the solution last passed to SetData.
        /// </summary>
        public event SolutionAppliedEvent SolutionApplied;

        BRIVAVIASolution mSolution = null;
        /// <summary>
        /// Cached by the first successful OpenAdvancedSolution call, and never cleared here.
        /// </summary>
        ImageSource mPreview = null;

        public BRIVAVIAAdvancedSolutionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears and refills StackPanel_Parameters. Each row is a two-column grid holding the
        /// property's name and its value.
        /// </summary>
        public void SetData(BRIVAVIASolution inSolution, bool isImpair)
        {
            mSolution = inSolution;

            StackPanel_Parameters.Children.Clear();
            // Walking Properties in reverse lists the rows in the opposite order to the
            // collection's own enumeration.
            foreach (System.Collections.Generic.KeyValuePair<string, string> prop in System.Linq.Enumerable.Reverse(inSolution.Properties))
            {
                // Properties with a null or empty value get no row.
                if (string.IsNullOrEmpty(prop.Value))
                    continue;

                // A key with no matching Guid in the current dictionary also gets no row, because
                // the row needs the definition's name and unit.
                BRIVAVIAProperty propRef = BRIVAVIAPropertyManager.Get().CurrentDictionnary.Find(x => x.Guid == prop.Key);
                if (propRef != null)
                {
                    Grid grid = new Grid();
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

                    Label label = new Label();
                    label.Content = propRef.Name + ": ";
                    label.FontWeight = FontWeights.SemiBold;
                    Grid.SetColumn(label, 0);
                    grid.Children.Add(label);

                    // This property is shown as a clickable link when its value is an absolute
                    // URI, and as plain text otherwise.
                    if (propRef.Guid == "BCA32353-C3FB-442E-A40C-71CC4D13CE49" && Uri.TryCreate(prop.Value, UriKind.Absolute, out Uri lUri))
                    {
                        System.Windows.Documents.Hyperlink hyperLink = new System.Windows.Documents.Hyperlink(new System.Windows.Documents.Run(prop.Value)) { NavigateUri = lUri };
                        hyperLink.RequestNavigate += this.Hyperlink_RequestNavigate;

                        TextBlock valueBlock = new TextBlock(hyperLink);
                        valueBlock.Margin = new Thickness(0.0, 5.0, 0.0, 0.0);
                        Grid.SetColumn(valueBlock, 1);
                        grid.Children.Add(valueBlock);
                    }
                    else
                    {
                        // The label variable is reused for the value cell, since the name label is
                        // already in the grid.
                        label = new Label();
                        label.Content = (object)(prop.Value);
                        // The unit is appended after a space, so a value "12" with unit "kg" reads
                        // "12 kg".
                        if (!string.IsNullOrEmpty(propRef.UnitString))
                            label.Content += " " + propRef.UnitString;

                        Grid.SetColumn(label, 1);
                        grid.Children.Add(label);
                    }
                    StackPanel_Parameters.Children.Add(grid);
                }
            }
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Hands the absolute URI to the system to open. Setting Handled marks the navigation
            // request as dealt with.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        public void OpenAdvancedSolution()
        {
            // Generation runs only while nothing is cached. If it returns null, the image keeps
            // its old source and the next call tries again.
            if (mPreview == null)
            {
                mPreview = BRIVAVIASolutionPreviewManager.GeneratePreview(mSolution);
                ToolTipService.SetBetweenShowDelay(Img_Solution, 0);
                ToolTipService.SetInitialShowDelay(Img_Solution, 0);
            }
            
            if (mPreview != null)
            {
                Img_Solution.Source = mPreview;
            }
        }

        private void ButtonImportSolution_Click(object sender, RoutedEventArgs e)
        {
            // With no subscribers the click does nothing.
            if (SolutionApplied != null)
            {
                SolutionApplied(mSolution);
            }
        }

        private void Img_Solution_MouseMove(object sender, MouseEventArgs e)
        {
            Point adaptedPoint = Mouse.GetPosition(Img_Solution);
            // The pointer's height is turned into a fraction of the image height. For example, Y =
            // 50 on a 200-pixel-high image gives 0.25, from which the preview manager picks the
            // tooltip text.
            string tooltip = BRIVAVIASolutionPreviewManager.GetTooltip(adaptedPoint.Y / Img_Solution.ActualHeight, mSolution);
            if (ToolTipService.GetIsOpen(Img_Solution))
            {
                // While the tooltip is open it is replaced only when the text has changed.
                if (ToolTipService.GetToolTip(Img_Solution) as string != tooltip)
                {
                    ToolTipService.SetToolTip(Img_Solution, tooltip);
                }
            }
            else
            {
                ToolTipService.SetToolTip(Img_Solution, tooltip);
            }
        }
    }
}
