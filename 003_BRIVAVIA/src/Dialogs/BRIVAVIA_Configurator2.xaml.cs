/*
 * Lets the user pick a paroi kind, narrow its solutions through parameter-group filters, browse
 * them 25 to a page under a header whose column widths follow the widest row, sort by a header
 * column, and queue chosen solutions as tasks against the active Revit document. A kind click or
 * ForceParoisKind runs SetCurrentParois, which builds one option item and one group control per
 * parameter group and then calls UpdateSolutions. Filter changes re-derive mCurrentSolutions by
 * chaining each group control's ApplyParameters. Option items and group controls share list
 * indexes, and UpdateSolutions needs mCurrentSolutions set first.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using BRIVAVIA.Dialogs.Controls;
using ElmeBex.Maths;
using ElmeBex.IO;
using RevitUtilities.Tasks;
using RevitUtilities.App;

namespace BRIVAVIA.Dialogs
{
    /// <summary>
    /// Interaction logic for BRIVAVIA_Configurator2.xaml
    /// </summary>
    public partial class BRIVAVIA_Configurator2 : Window
    {
        /// =============================== ///

        public class BRIVAVIADataGridSolutionItem
        {
            public string LabelSolutionName { get; set; }
            public string LabelParementIntName { get; set; }
            public string LabelPerformanceFeu { get; set; }
            public string LabelAffaiblissementAcoustique { get; set; }
            public string LabelCoefficientTransmissionThermique { get; set; }
            public string LabelEpaisseur { get; set; }

            /// <summary>
            /// Builds one flat row from a solution by looking up property values under fixed key
            /// strings. A missing key makes Find return a default pair whose Key is null, so the
            /// IsNullOrEmpty test leaves that label null. With duplicate keys the first match wins.
            /// </summary>
            public static BRIVAVIADataGridSolutionItem FromBRIVAVIASolution(BRIVAVIASolution inSolution)
            {
                BRIVAVIADataGridSolutionItem result = new BRIVAVIADataGridSolutionItem();
                result.LabelSolutionName = inSolution.Name;

                List<KeyValuePair<string, string>> properties = inSolution.Properties.ToList();
                KeyValuePair<string, string> descParementInt = properties.Find(x => x.Key == "C2131721-62B6-4B30-A440-A3F4BFD93E12");
                if (!string.IsNullOrEmpty(descParementInt.Key))
                    result.LabelParementIntName = descParementInt.Value;

                KeyValuePair<string, string> perfFeu = properties.Find(x => x.Key == "D2EEA4D8-0289-40EF-B402-BD53246EDB9F");
                if (!string.IsNullOrEmpty(perfFeu.Key))
                    result.LabelPerformanceFeu = perfFeu.Value;

                // The second key is tried only when the first key is absent. A present first key
                // with an empty value is still used.
                KeyValuePair<string, string> affAcouWall = properties.Find(x => x.Key == "BD3E2AF0-BFCA-419B-BB6F-451935B074A7");
                if (!string.IsNullOrEmpty(affAcouWall.Key))
                {
                    result.LabelAffaiblissementAcoustique = affAcouWall.Value;
                }
                else
                {
                    affAcouWall = properties.Find(x => x.Key == "731776B7-A9C3-437D-BED1-1ADA12373D39");
                    if (!string.IsNullOrEmpty(affAcouWall.Key))
                    {
                        result.LabelAffaiblissementAcoustique = affAcouWall.Value;
                    }
                }


                KeyValuePair<string, string> coefTransThermique = properties.Find(x => x.Key == "A589796E-5277-4742-8D08-2A61D74FC515");
                if (!string.IsNullOrEmpty(coefTransThermique.Key))
                    result.LabelCoefficientTransmissionThermique = coefTransThermique.Value;

                // The thickness label is a fixed string and is not read from the solution's
                // properties.
                result.LabelEpaisseur = "00 mm";
                return result;
            }
        }

        /// =============================== ///

        private List<BRIVAVIAConfiguration.BRIVAVIAParameterGroup> CurrentParameterGroups;
        /// <summary>
        /// Kept parallel to CurrentParameterGroups: the control at index i was built from group i,
        /// and the option-click and filter handlers rely on that alignment.
        /// </summary>
        private List<BRIVAVIAParameterGroupControl> CurrentParameterGroupControls;

        private BRIVAVIASolutionsManager mCurrentSolutionsManager;

        /// <summary>
        /// Used both to count pages and to slice the current page out of mCurrentSolutions.
        /// </summary>
        private const int mMaxSolutionsItemsPerPage = 25;
        private int mCurrentSolutionsPageIndex;
        /// <summary>
        /// Filtered and sorted list behind the grid. Filtering replaces it, and sorting reorders it
        /// in place.
        /// </summary>
        private List<BRIVAVIASolution> mCurrentSolutions;

        private BRIVAVIASolutionControl mCurrentSolutionsHeader;

        /// <summary>
        /// Type names of elements already in the document that pass the first solution's
        /// configuration check. Rows use it to flag placed solutions, and the import paths use it
        /// to choose typeRoot.
        /// </summary>
        private List<string> CurrentExistingsSolutions = new List<string>();

        public string mCurrentParoisId;

        public BRIVAVIA_Configurator2()
        {
            InitializeComponent();
            // Binds the window to itself, so the XAML bindings resolve against this instance.
            DataContext = this;
            string resourcesPath = FHPath.ApplicationResourcesFolderPath();
            List<BRIVAVIAParoi> parois = BRIVAVIAParoisManager.Get().CurrentParois;
            for (int i = 0; i < parois.Count; i++)
            {
                BRIVAVIAParoisKindListBoxItem item = new BRIVAVIAParoisKindListBoxItem();
                string logo = "";
                if (!string.IsNullOrEmpty(parois[i].LogoFileName))
                {
                    // A kind with no logo file name passes an empty logo path to its item.
                    logo = System.IO.Path.Combine(resourcesPath, "img", parois[i].LogoFileName);
                }
                // Availability comes from the configuration per kind ID, so each item can show its
                // own enabled state.
                item.SetData(this, logo, parois[i].Name, parois[i].ID, BRIVAVIAConfiguration.Get().IsParoisAvailable(parois[i].ID));
                item.ItemClicked += Item_ParoisKindClicked;
                ListBoxParoisKinds.Children.Add(item);
            }

            //======
            PagesNavigator.Navigate += PagesNavigator_Navigate;
            // Both navigator events only change the page index and then call UpdateSolutions,
            // which clamps an index that is past the last page.
            PagesNavigator.SetPageIndex += PagesNavigator_SetPageIndex;
        }

        public void ForceParoisKind(string inParoisId)
        {
            // Collapsing the first column to zero width and hiding the list keeps the user on the
            // forced kind. No list item is marked as selected on this path.
            mainGrid.ColumnDefinitions[0].MinWidth = 0;
            mainGrid.ColumnDefinitions[0].MaxWidth = 0;
            ListBoxParoisKinds.Visibility = Visibility.Hidden;

            SetCurrentParois(inParoisId);
        }

        #region Paroi kind

        /// <summary>
        /// Paroi kind selected
        /// </summary>
        /// <param name="inParoisId"></param>
        private void SetCurrentParois(string inParoisId)
        {
            // Set before UpdateSolutions runs, because the header and the import button visibility
            // both read it.
            mCurrentParoisId = inParoisId;

            // Column choices reset for each kind, because the available columns are derived from
            // that kind's solutions.
            BRIVAVIAColumnsMgr.ClearCheckedColumns();

            MainContentGrid.IsEnabled = true;
            mCurrentSolutionsManager = new BRIVAVIASolutionsManager(inParoisId);
            // The list is read from the static AllSolutions and not from the new manager instance.
            mCurrentSolutions = BRIVAVIASolutionsManager.AllSolutions;
            string resourcesPath = FHPath.ApplicationResourcesFolderPath();

            ListBoxParameterOptions.Children.Clear();
            grid_parameters_options.Tag = "";

            // Each kind starts on its first page.
            mCurrentSolutionsPageIndex = 0;

            if (ListBoxParameterOptions.Children.Count == 0)
            {
                CurrentParameterGroups = BRIVAVIAConfiguration.Get().GetParametersGroup(inParoisId);
                CurrentParameterGroupControls = new List<BRIVAVIAParameterGroupControl>();
                if (CurrentParameterGroups.Count > 0)
                {
                    ListBoxParameterOptions.Children.Clear();
                    foreach (var options in CurrentParameterGroups)
                    {
                        // Each group gets a clickable option item in the side list and a group
                        // control that is only inserted into grid_parameters_options when its item
                        // is clicked.
                        BRIVAVIAParameterOptionsChoiceItem optionItem = new BRIVAVIAParameterOptionsChoiceItem();
                        optionItem.SetData(this, System.IO.Path.Combine(resourcesPath, options.Icon), System.IO.Path.Combine(resourcesPath, options.ActiveFiltersIcon), options.Name);
                        optionItem.ItemClicked += Item_ParameterOptionClicked;
                        ListBoxParameterOptions.Children.Add(optionItem);

                        BRIVAVIAParameterGroupControl control = new BRIVAVIAParameterGroupControl();
                        // ValueChanged reruns the whole filter chain, and ControlClosed removes
                        // the control from the grid.
                        control.ValueChanged += OptionsParametersControl_ValueChanged;
                        control.ControlClosed += OptionsParametersControl_ControlClosed;
                        control.SetData(options);
                        CurrentParameterGroupControls.Add(control);
                    }
                }
            }
          
            GridSolutionNavigation.Visibility = Visibility.Visible;

            // Builds the header, rows and navigator for the new kind.
            UpdateSolutions();
        }

        /// <summary>
        /// Paroi kind item clicked handler
        /// </summary>
        /// <param name="inParoiKindItem"></param>
        private void Item_ParoisKindClicked(BRIVAVIAParoisKindListBoxItem inParoiKindItem)
        {
            // Single selection: every kind item is cleared and then only the clicked one is
            // marked. The cast assumes the panel holds only kind items.
            foreach (var item in ListBoxParoisKinds.Children)
            {
                ((BRIVAVIAParoisKindListBoxItem)item).Select(false);
            }
            inParoiKindItem.Select(true);

            SetCurrentParois(inParoiKindItem.Id);
        }

        public void UpdateSolutions()
        {
            // Wraps the active document, so placed solutions are looked up again on every rebuild,
            // including page changes and sorts.
            BRIVAVIADocument doc = new BRIVAVIADocument(FHRevitApplication.sRevitApplication.mRvtUIApplication.ActiveUIDocument.Document);

            //Actualise les résultats déjà placés
            if (mCurrentSolutions.Count > 0)
            {
                // All solutions are checked against the first solution's category and
                // CheckElement. When the list is empty this block is skipped, and
                // CurrentExistingsSolutions keeps its previous contents.
                var existings = doc.FindAllElements<Autodesk.Revit.DB.Element>(mCurrentSolutions[0].RvtConfiguration.BuiltInCategory);
                CurrentExistingsSolutions = new List<string>();
                foreach (var e in existings)
                {
                    if (mCurrentSolutions[0].RvtConfiguration.CheckElement(e))
                        CurrentExistingsSolutions.Add(e.Name);
                }
            }

            ManageImportSolutionsBtnVisibility();

            // Rows and header are rebuilt from scratch each time, so handlers are attached only to
            // the new controls.
            Grid_SolutionItems.Children.Clear();
            Grid_SolutionItemsHeader.Children.Clear();

            // Page count is always at least 1, even with no solutions ((0-1)/25 is 0), so an empty
            // list still shows page 1 of 1. An exact multiple of 25 fills its last page: 50
            // solutions give 49/25+1 = 2 pages, 51 give 3.
            int pageCount = (((mCurrentSolutions.Count - 1) / mMaxSolutionsItemsPerPage) + 1);
            // Keeps the page valid after filtering shrinks the list. On page index 2 with 60
            // solutions, a filter leaving 10 gives one page, so the index drops to 0.
            if (mCurrentSolutionsPageIndex > pageCount - 1)
            {
                mCurrentSolutionsPageIndex = pageCount - 1;
            }

            // With 60 solutions on page index 2, the page starts at 50 and loopIter is min(25,
            // 60-50) = 10 rows.
            int currentIndexInList = mCurrentSolutionsPageIndex * mMaxSolutionsItemsPerPage;
            int loopIter = Math.Min(mMaxSolutionsItemsPerPage, mCurrentSolutions.Count - currentIndexInList);
            for (int i = 0; i < loopIter; i++)
            {
                Grid_SolutionItems.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            }

            // With no solutions the header is built from null. The second argument is true only
            // for the two material kinds, the same test ManageImportSolutionsBtnVisibility uses.
            mCurrentSolutionsHeader = BRIVAVIASolutionControl.MakeHeader((mCurrentSolutions.Count > 0) ? mCurrentSolutions[0] : null, (mCurrentParoisId == BRIVAVIAParoisManager.sStructuralWoodMaterialsId || mCurrentParoisId == BRIVAVIAParoisManager.sPanelsMaterialsId));
            mCurrentSolutionsHeader.SortSolutions += Header_SortSolutions;
            Grid.SetRow(mCurrentSolutionsHeader, 0);
            Grid_SolutionItemsHeader.Children.Add(mCurrentSolutionsHeader);

            // The header's measured column sizes seed the per-column maximums, and each row then
            // widens or heightens a column where it measures larger. This expects no row to report
            // more columns than the header.
            List<Size> measuredMaxSizes = mCurrentSolutionsHeader.GetMeasuredSizes();
            int index = 0;
            for (int i = currentIndexInList; i < mCurrentSolutions.Count && index < mMaxSolutionsItemsPerPage; i++)
            {
                BRIVAVIASolutionControl item = new BRIVAVIASolutionControl();
                // Alternate row shading uses the absolute list index, so it continues across
                // pages. A row is flagged as placed when its type name is in
                // CurrentExistingsSolutions.
                item.SetData(mCurrentSolutions[i], (i % 2) == 1, CurrentExistingsSolutions.Contains(mCurrentSolutions[i].GetTypeName()));
                item.ImportSolution += SolutionControl_ImportSolution;
                item.ImportSolutionChecked += SolutionControl_ImportSolutionChecked;
                // Grid rows are numbered from 0 within the page and not by the list index.
                Grid.SetRow(item, index);
                Grid_SolutionItems.Children.Add(item);
                ++index;
                List<Size> measuredSizes = item.GetMeasuredSizes();
                for ( int j = 0; j < measuredSizes.Count; ++j )
                {
                    if (FHDouble.IsHigher(measuredSizes[j].Width, measuredMaxSizes[j].Width))
                    {
                        Size currentSize = measuredMaxSizes[j];
                        currentSize.Width = measuredSizes[j].Width;
                        measuredMaxSizes[j] = currentSize;
                    }
                    if (FHDouble.IsHigher(measuredSizes[j].Height, measuredMaxSizes[j].Height))
                    {
                        Size currentSize = measuredMaxSizes[j];
                        currentSize.Height = measuredSizes[j].Height;
                        measuredMaxSizes[j] = currentSize;
                    }
                }
            }

            
            
            // Header and rows get the same maximum sizes, so columns line up even though they sit
            // in two separate grids.
            mCurrentSolutionsHeader.SetForcedSizes(measuredMaxSizes);
            foreach ( BRIVAVIASolutionControl sol in Grid_SolutionItems.Children )
            {
                sol.SetForcedSizes(measuredMaxSizes);
            }

            double minWidth = 0;
            foreach ( Size s in measuredMaxSizes )
            {
                // Each column adds its width plus 8 for margin. Widths 100 and 60 give a minimum
                // of 176.
                minWidth += s.Width + 8;// Margin
            }
            Grid_SolutionItems.MinWidth = minWidth;
            Grid_SolutionItemsHeader.MinWidth = minWidth;

            // The navigator gets the clamped index, so its display matches the page that was
            // drawn.
            PagesNavigator.SetData(pageCount, mCurrentSolutionsPageIndex, mCurrentSolutions.Count);
        }

        private void ButtonImportSolutions_Click(object sender, RoutedEventArgs e)
        {
            // Checked state is read from the whole filtered list, so checks made on other pages
            // are included.
            List<BRIVAVIASolution> checkedSolutions = new List<BRIVAVIASolution>();
            foreach ( BRIVAVIASolution s in mCurrentSolutions )
            {
                if (s.IsChecked)
                    checkedSolutions.Add(s);
            }

            // typeRoot becomes the first solution whose type name differs from every checked one
            // and is not already placed, and stays on the first solution if none qualifies. With
            // no checked solutions the inner loop never runs, so the first solution is chosen.
            BRIVAVIASolution typeRoot = mCurrentSolutions[0];
            foreach (var sol in mCurrentSolutions)
            {
                bool skip = false;
                foreach (var chk in checkedSolutions)
                {
                    if (sol.GetTypeName() == chk.GetTypeName() || CurrentExistingsSolutions.Contains(sol.GetTypeName()))
                    {
                        skip = true;
                        break;
                    }
                }

                if (!skip)
                {
                    typeRoot = sol;
                    break;
                }
            }


            // The import is queued on the application's task processor rather than run inside this
            // click handler.
            TaskApplySolution command = new TaskApplySolution(checkedSolutions, typeRoot);
            FHRevitApplication.sRevitApplication.mRevitTaskProcessor.AddTask(command);
        }

        private void ManageImportSolutionsBtnVisibility()
        {
            // For the two material kinds the import button is hidden instead of disabled, and
            // IsEnabled is left unchanged. Any other kind shows it again, as the dialog is reused
            // from one kind to the next.
            if (mCurrentParoisId == BRIVAVIAParoisManager.sStructuralWoodMaterialsId || mCurrentParoisId == BRIVAVIAParoisManager.sPanelsMaterialsId)
                this.ButtonImportSolutions.Visibility = System.Windows.Visibility.Hidden;
            else
            {
                this.ButtonImportSolutions.Visibility = System.Windows.Visibility.Visible;
                // The button is enabled when any solution in the filtered list is checked, not
                // only one on the visible page.
                bool enabled = false;
                foreach ( BRIVAVIASolution sol in mCurrentSolutions)
                {
                    if (sol.IsChecked)
                    {
                        enabled = true;
                        break;
                    }
                }
                ButtonImportSolutions.IsEnabled = enabled;
            }
        }

        private void SolutionControl_ImportSolutionChecked(BRIVAVIASolutionControl inSolution)
        {
            // Each checkbox change rechecks the button state immediately.
            ManageImportSolutionsBtnVisibility();
        }

        private void SolutionControl_ImportSolution(BRIVAVIASolution inSolution)
        {
            // Uses the same typeRoot rule as the batch import, applied to the single solution
            // whose import was requested.
            BRIVAVIASolution typeRoot = mCurrentSolutions[0];
            foreach (var sol in mCurrentSolutions)
            {
                if (sol.GetTypeName() != inSolution.GetTypeName() && !CurrentExistingsSolutions.Contains(sol.GetTypeName()))
                {
                    typeRoot = sol;
                    break;
                }
            }
            TaskApplySolution command = new TaskApplySolution(inSolution, typeRoot);
            FHRevitApplication.sRevitApplication.mRevitTaskProcessor.AddTask(command);
        }

        /// <summary>
        /// Starts at -1 so the first header click flips it to 1, an ascending sort. Every click
        /// flips the direction, even when the click is on a different column.
        /// </summary>
        private int mCurrentSortSens = -1;
        private void Header_SortSolutions(BRIVAVIASolutionControl inSolution, int inColumnIndex)
        {
            mCurrentSortSens *= -1;

            mCurrentSolutions.Sort((x, y) => {
                // The column is resolved for each comparison from x's selected columns at the
                // clicked index, and the comparison result is multiplied by the direction sign.
                BRIVAVIAColumnsMgr.BRIVAVIAColumn selectedColumn = BRIVAVIAColumnsMgr.GetSelectedColumns(x)[inColumnIndex];
                return (mCurrentSortSens) * x.GetPropertyValue(selectedColumn.mKey).CompareTo(y.GetPropertyValue(selectedColumn.mKey));
            });

            // UpdateSolutions replaces the header control, so the sort labels must be set
            // afterwards on the new header.
            UpdateSolutions();
            mCurrentSolutionsHeader.UpdateHeaderLabels(inColumnIndex, mCurrentSortSens);
        }

        #endregion

        #region Paroi Headers

        private void UnselectAllOptionsChoiceItems()
        {
            // The foreach casts every child, so the panel must hold only option items.
            foreach (BRIVAVIAParameterOptionsChoiceItem o in ListBoxParameterOptions.Children)
            {
                if (o != null && o.IsSelected)
                {
                    o.Select(false);
                }
            }
        }

        /// <summary>
        /// Paroi option choice clicked
        /// </summary>
        /// <param name="item"></param>
        private void Item_ParameterOptionClicked(BRIVAVIAParameterOptionsChoiceItem item)
        {
            // Captured before anything changes. The branch below shows the matching group's
            // control when the item was unselected and closes it when it was selected.
            bool toSelected = !item.IsSelected;
            if (!item.IsSelected)
            {
                if (CurrentParameterGroups != null)
                {
                    // Clearing the grid first leaves at most one group control visible at a time.
                    grid_parameters_options.Children.Clear();
                    int index = 0;
                    foreach (var i in CurrentParameterGroups)
                    {
                        if (i.Name == item.GroupName)
                        {
                            // The control is picked by the group's position in
                            // CurrentParameterGroups, which relies on the parallel lists built in
                            // SetCurrentParois.
                            Grid.SetRow(CurrentParameterGroupControls[index], 0);
                            grid_parameters_options.Children.Add(CurrentParameterGroupControls[index]);
                            break;
                        }
                        ++index;
                    }
                }
            }
            else
            {
                int index = 0;
                foreach (var i in CurrentParameterGroups)
                {
                    if (i.Name == item.GroupName)
                    {
                        // Close the matching group control
                        OptionsParametersControl_ControlClosed(CurrentParameterGroupControls[index]);
                        break;
                    }
                    ++index;
                }
            }

            // Clearing every item and then setting the clicked one leaves at most one option item
            // selected.
            UnselectAllOptionsChoiceItems();
            item.Select(toSelected);
        }

        private void OptionsParametersControl_ControlClosed(BRIVAVIAParameterGroupControl inGroupControl)
        {
            // Removing a control that is not in the grid changes nothing there, so closing twice
            // does no harm to the grid.
            grid_parameters_options.Children.Remove(inGroupControl);
            UnselectAllOptionsChoiceItems();
        }

        #endregion

        private void PagesNavigator_SetPageIndex(int index)
        {
            // A page index past the last page is clamped when UpdateSolutions runs.
            mCurrentSolutionsPageIndex = index;
            UpdateSolutions();
        }

        private void PagesNavigator_Navigate(int sens)
        {
            // sens is a relative step that is added to the current index.
            mCurrentSolutionsPageIndex += sens;
            UpdateSolutions();
        }

        #region Options Sliders

        /// <summary>
        /// Options slider value changed handler
        /// </summary>
        private void OptionsParametersControl_ValueChanged()
        {
            // Filtering restarts from the full list on every change, so each control's
            // ApplyParameters receives the previous control's output in a single chain and results
            // never compound across changes.
            mCurrentSolutions = BRIVAVIASolutionsManager.AllSolutions;
            int i = 0;
            foreach (var c in CurrentParameterGroupControls)
            {
                BRIVAVIAParameterOptionsChoiceItem ii = ListBoxParameterOptions.Children[i] as BRIVAVIAParameterOptionsChoiceItem;
                if (ii != null)
                {
                    // Marks the matching option item when its group has been changed from
                    // defaults. This uses the same index alignment as the group lists.
                    ii.SetFilterActives(c.IsModified());
                }
                mCurrentSolutions = c.ApplyParameters(mCurrentSolutions);
                ++i;
            }

            UpdateSolutions();
        }

        #endregion

        private void GridSolutions_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls one line per 40 units of wheel delta: a typical 120 notch gives 3 lines, and
            // a delta below 40 scrolls nothing but is still marked handled.
            for (int i = 0; i < Math.Abs(e.Delta) / 40; ++i)
            {
                if (e.Delta < 0)
                {
                    ScrollViewerSolutions.LineDown();
                }
                else
                {
                    ScrollViewerSolutions.LineUp();
                }
            }
            e.Handled = true;
        }

        private void ScrollViewerSolutions_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The header lives in its own scroll viewer, so it follows the rows' horizontal offset
            // to keep the columns aligned.
            mScrollHeader.ScrollToHorizontalOffset(e.HorizontalOffset);
        }

        private void ButtonManageColumns_Click(object sender, RoutedEventArgs e)
        {
            // Columns are derived from the first solution, so the dialog is skipped when there is
            // none.
            if (mCurrentSolutions == null || mCurrentSolutions.Count == 0)
                return;

            Window dialog = new Window();
            dialog.SizeToContent = SizeToContent.WidthAndHeight;
            Grid grid = new Grid();
            List<BRIVAVIAColumnsMgr.BRIVAVIAColumn> columns = BRIVAVIAColumnsMgr.GetAllColumns(mCurrentSolutions[0]);
            int idx = 0;
            foreach ( var column in columns )
            {
                grid.RowDefinitions.Add(new RowDefinition());

                CheckBox checkbox = new CheckBox();
                checkbox.Content = column.mName;
                checkbox.Tag = column.mKey;
                checkbox.IsChecked = column.mIsChecked;
                // Forced columns appear checked but cannot be toggled, so they keep their state
                // when the dialog closes.
                checkbox.IsEnabled = !column.mForcedChecked;
                Grid.SetRow(checkbox, idx);
                grid.Children.Add(checkbox);
                ++idx;
            }
            dialog.Content = grid;

            // ShowDialog blocks until the dialog closes, and only then are the checkbox states
            // read back.
            dialog.ShowDialog();

            BRIVAVIAColumnsMgr.ClearCheckedColumns();
            idx = 0;
            // The grid's children are the checkboxes in column order, so idx maps each checkbox
            // back to its column.
            foreach (UIElement view in grid.Children)
            {
                if (view is CheckBox && (view as CheckBox).IsChecked == true)
                {
                    columns[idx].mIsChecked = true;
                    BRIVAVIAColumnsMgr.AddCheckedColumn(columns[idx]);
                }
                else
                {
                    columns[idx].mIsChecked = false;
                }
                ++idx;
            }
            // Rebuilds the grid so the header and rows show the new column set.
            UpdateSolutions();
        }
    }
}
