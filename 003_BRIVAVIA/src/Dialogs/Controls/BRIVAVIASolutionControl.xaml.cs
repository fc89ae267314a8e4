/*
 * Shows one solution as a row of labels, one per selected column, or serves as a header row built
 * by MakeHeader. Clicking a header label raises SortSolutions with its zero-based column index,
 * and UpdateHeaderLabels marks the sorted column with an arrow. GetMeasuredSizes and
 * SetForcedSizes let a caller read natural label widths and impose minimum widths across rows.
 * Clicking a data row opens or closes a detail panel under it with a height animation; that
 * panel's SolutionApplied is re-raised as ImportSolution. The checkbox writes its state into the
 * solution and raises ImportSolutionChecked.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BRIVAVIA.Dialogs.Controls
{
    /// <summary>
    /// Logique d'interaction pour BRIVAVIASolutionControl.xaml
    /// </summary>
    public partial class BRIVAVIASolutionControl : System.Windows.Controls.UserControl
    {
        public delegate void ImportSolutionEvent(BRIVAVIASolution inSolution);
        public event ImportSolutionEvent ImportSolution;

        public delegate void ImportSolutionCheckedEvent(BRIVAVIASolutionControl inSolution);
        public event ImportSolutionCheckedEvent ImportSolutionChecked;

        /// <summary>
        /// The displayed solution, or for a header the template solution used to look up the
        /// selected columns.
        /// </summary>
        public BRIVAVIASolution mSolution;

        /// <summary>
        /// Created once per row. It is inserted into row 1 of BRIVAVIASolutionGrid when opened and
        /// removed again after its closing animation.
        /// </summary>
        BRIVAVIAAdvancedSolutionControl mAdvancedSolutionGrid;

        bool mAdvancedSolutionShowed = false;

        bool mIsHeader = false;

        /// <summary>
        /// One label per selected column, in column order, so an index here equals the sort column
        /// index and the index in the size lists.
        /// </summary>
        List<Label> mAllLabels;

        /// <summary>
        /// inColumnIndex is zero-based: it is the header label's Tag, which is its grid column
        /// minus one.
        /// </summary>
        public delegate void SortSolutionsEvent(BRIVAVIASolutionControl inSolution, int inColumnIndex);
        public event SortSolutionsEvent SortSolutions;

        public const String sUpSymbol = "\u25B2";
        public const String sDownSymbol = "\u25BC";

        public BRIVAVIASolutionControl()
        {
            InitializeComponent();

            mAllLabels = new List<Label>();
            mIsHeader = false;
            mAdvancedSolutionShowed = false;

            // The panel is not declared in XAML, so its name is registered in this control's name
            // scope. This lets Storyboard.SetTargetName resolve it when the storyboard begins on
            // this control.
            mAdvancedSolutionGrid = new BRIVAVIAAdvancedSolutionControl();
            mAdvancedSolutionGrid.Name = @"GridAdvancedSolution";
            mAdvancedSolutionGrid.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            mAdvancedSolutionGrid.SolutionApplied += MAdvancedSolutionGrid_SolutionApplied;

            this.RegisterName(@"GridAdvancedSolution", mAdvancedSolutionGrid);
        }

        public Boolean IsChecked()
        {
            return (CBApplySolution.IsChecked == true);
        }


        private void MAdvancedSolutionGrid_SolutionApplied(BRIVAVIASolution inSolution)
        {
            if (ImportSolution != null)
                ImportSolution(inSolution);
        }

        /// <summary>
        /// Labels use grid columns 1, 2, ... with Tags 0, 1, ...; for three columns, that is grid
        /// columns 1–3 with Tags 0–2. isMaterial hides the checkbox. mIsHeader makes row clicks
        /// ignored.
        /// </summary>
        public static BRIVAVIASolutionControl MakeHeader(BRIVAVIASolution inTemplateSolution, bool isMaterial = false)
        {
            BRIVAVIASolutionControl ctrl = new BRIVAVIASolutionControl();

            ctrl.mSolution = inTemplateSolution;

            List<BRIVAVIAColumnsMgr.BRIVAVIAColumn> cols = BRIVAVIAColumnsMgr.GetSelectedColumns(inTemplateSolution);
            
            int iCol = 1;

            foreach (BRIVAVIAColumnsMgr.BRIVAVIAColumn col in cols) 
            {
                Label label = new Label();
                label.FontSize = 9;
                label.HorizontalContentAlignment = HorizontalAlignment.Center;

                label.Content = col.mName;
                label.Tag = iCol - 1;
                label.FontWeight = FontWeights.Bold;
                label.MouseLeftButtonUp += ctrl.Label_MouseLeftButtonUp;

                Grid.SetColumn(label, iCol);
                ctrl.SimpleSolutionGridItem.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                ctrl.SimpleSolutionGridItem.Children.Add(label);

                ctrl.mAllLabels.Add(label);

                iCol++;
            }

            ctrl.mIsHeader = true;

            if (isMaterial) {
                ctrl.CBApplySolution.Visibility = Visibility.Hidden;
            }

            return ctrl;
        }

        /// <summary>
        /// The text is rebuilt from the column name, so an earlier arrow is replaced, not appended.
        /// A negative inSens gives the down triangle; zero or positive gives the up triangle.
        /// inColumnIndex must be valid in both mAllLabels and the selected columns.
        /// </summary>
        public void UpdateHeaderLabels(int inColumnIndex, int inSens)
        {
            String sSymbol = (inSens < 0) ? sDownSymbol : sUpSymbol;

            var lFChosenColumns = BRIVAVIAColumnsMgr.GetSelectedColumns(this.mSolution);

            this.mAllLabels[inColumnIndex].Content = lFChosenColumns[inColumnIndex].mName + " " + sSymbol;
        }

        private void Label_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Label label = sender as Label;

            // The Tag set by MakeHeader is the zero-based column index.
            SortSolutions(this, (int)label.Tag);
            
        }

        /// <summary>
        /// Measuring against infinite space gives each label's natural width and height,
        /// unconstrained by the grid.
        /// </summary>
        public List<Size> GetMeasuredSizes()
        {
            List<System.Windows.Size> sizes = new List<System.Windows.Size>();

            foreach (Label label in this.mAllLabels)
            {
                label.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                sizes.Add(label.DesiredSize);
            }

            return sizes;
        }

        /// <summary>
        /// Adds 4 units of padding; a measured width of 52 becomes MinWidth 56. inSizes must not
        /// hold more entries than this row has labels, or indexing mAllLabels throws.
        /// </summary>
        public void SetForcedSizes(List<Size> inSizes)
        {
            for (int i = 0; i < inSizes.Count; i++)
            {
                this.mAllLabels[i].MinWidth = inSizes[i].Width + 4;
            }   
        }

        /// <summary>
        /// Fills one label per selected column. Family name, thickness (with " mm"), and external
        /// parement (its computed name, or "Sans" when null) are special-cased; any other key reads
        /// the solution's property value.
        /// </summary>
        public void SetData(BRIVAVIASolution inSolution, bool isImpair, bool isExistingInProject)
        {
            this.mSolution = inSolution;
            CBApplySolution.IsChecked = inSolution.IsChecked;

            List<BRIVAVIAColumnsMgr.BRIVAVIAColumn> cols = BRIVAVIAColumnsMgr.GetSelectedColumns(this.mSolution);

            int iCol = 1;

            foreach (BRIVAVIAColumnsMgr.BRIVAVIAColumn col in cols)
            {
                Label label = new Label();
                label.FontSize = 9;
                label.HorizontalContentAlignment = HorizontalAlignment.Center;
                
                if (col.mKey == BRIVAVIAColumnsMgr.sInternalFamilyNameGuid)
                {
                    label.Content = inSolution.Name;
                }
                else if (col.mKey == BRIVAVIAColumnsMgr.sInternalThicknessGuid)
                {
                    label.Content = inSolution.GetThickness() + " mm";
                }
                else if (col.mKey == BRIVAVIAColumnsMgr.sInternalExternalParementGuid)
                {
                    if ( inSolution.ExternalParement != null)
                        label.Content = inSolution.ExternalParement.ComputeName();
                    else
                        label.Content = "Sans";
                }
                else
                {
                    label.Content = inSolution.GetPropertyValue(col.mKey);
                }

                Grid.SetColumn(label, iCol);
                SimpleSolutionGridItem.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                SimpleSolutionGridItem.Children.Add(label);

                this.mAllLabels.Add(label);

                iCol++;
            }

            // The grid Tag combines row parity and presence in the project into one of four
            // strings.
            if (isImpair)
            {
                if (isExistingInProject)
                {
                    brivavia_solution_grid.Tag = "impairexisting";
                }
                else
                {
                    brivavia_solution_grid.Tag = "impairnotexisting";
                }
            }
            else
            {
                if (isExistingInProject)
                {
                    brivavia_solution_grid.Tag = "pairexisting";
                }
                else
                {
                    brivavia_solution_grid.Tag = "pairnotexisting";
                }
            }

            this.mAdvancedSolutionGrid.SetData(inSolution, isImpair);

            // A solution already in the project keeps its checkbox visible, showing its stored
            // state, but disabled.
            if ( isExistingInProject)
            {
                CBApplySolution.IsEnabled = false;
            }

            // These two material kinds hide the checkbox; the same kinds are also ignored by row
            // clicks in brivavia_solution_grid_MouseDown.
            if ( inSolution.ParoisId == BRIVAVIAParoisManager.sStructuralWoodMaterialsId  || inSolution.ParoisId == BRIVAVIAParoisManager.sPanelsMaterialsId)
            {
                CBApplySolution.Visibility = Visibility.Hidden;
            }

        }

        /// <summary>
        /// Header rows and the two material kinds never open the detail panel.
        /// </summary>
        private void brivavia_solution_grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (mIsHeader)
                return;

            if (mSolution.ParoisId == BRIVAVIAParoisManager.sStructuralWoodMaterialsId || mSolution.ParoisId == BRIVAVIAParoisManager.sPanelsMaterialsId)
                return;

            int iDefaultWidth = 0;
            int iFullWidth = 200;

            // Opening adds the detail panel below the row before animating its height from 0 to
            // 200; closing animates from 200 to 0. A panel reopened while it is still closing is
            // still a child of the grid, so it is not added again.
            if ( mAdvancedSolutionShowed == false)
            {
                mAdvancedSolutionGrid.OpenAdvancedSolution();

                Grid.SetRow(mAdvancedSolutionGrid, 1);

                if (!BRIVAVIASolutionGrid.Children.Contains(mAdvancedSolutionGrid))
                    BRIVAVIASolutionGrid.Children.Add(mAdvancedSolutionGrid);
                brivavia_solutions_border.Tag = "advanced";
                mAdvancedSolutionShowed = true;
            }
            else
            {
                iDefaultWidth = 200;
                iFullWidth = 0;
                mAdvancedSolutionShowed = false;
                brivavia_solutions_border.Tag = "simple";
            }

            // From is set explicitly, so each toggle animates the full range in 150 ms, even if a
            // previous animation had not finished.
            DoubleAnimation AdvSolAnim = new DoubleAnimation(iDefaultWidth, iFullWidth, new Duration(TimeSpan.FromMilliseconds(150)));
            Storyboard.SetTargetName(AdvSolAnim, mAdvancedSolutionGrid.Name);
            Storyboard.SetTargetProperty(AdvSolAnim, new PropertyPath(FrameworkElement.HeightProperty));

            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(AdvSolAnim);

            // Removal happens only if the panel is still meant to be closed when the animation
            // ends, so reopening during a close keeps it in the grid.
            AdvSolAnim.Completed += delegate (object sender2, EventArgs arg)
            {
                if (this.mAdvancedSolutionShowed == false)
                    this.BRIVAVIASolutionGrid.Children.Remove(this.mAdvancedSolutionGrid);
            };

            storyboard.Begin(this);
        }

        /// <summary>
        /// The flag is updated before ImportSolutionChecked is raised, so handlers already see the
        /// new state in mSolution.
        /// </summary>
        private void CBApplySolution_Checked(object sender, RoutedEventArgs e)
        {
            // Wired to both Checked and Unchecked, so the entry's flag follows the box.
            mSolution.IsChecked = (CBApplySolution.IsChecked == true);

            if (ImportSolutionChecked != null)
                ImportSolutionChecked(this);
        }
    }
}
