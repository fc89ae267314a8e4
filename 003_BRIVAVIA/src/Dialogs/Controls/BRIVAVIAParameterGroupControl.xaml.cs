/*
 * Builds a filter panel from one parameter group. Each parameter that a child
 * BRIVAVIAParameterControl accepts becomes a control in stack_parameters, followed by a thin
 * border separator. Exclusive parameters are wrapped in radio buttons, so checking one enables its
 * control and disables the other exclusive ones. A reset button and a "Valider" button go into
 * ToolGrid. Changes from any child, a reset or a radio check are all forwarded through
 * ValueChanged. ApplyParameters then filters solutions with either the checked exclusive controls
 * or, when there are no exclusive parameters, every control.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace BRIVAVIA.Dialogs.Controls
{
    /// <summary>
    /// Logique d'interaction pour BRIVAVIAParameterGroupControl.xaml
    /// </summary>
    public partial class BRIVAVIAParameterGroupControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Radio buttons for exclusive parameters, in creation order. Each Tag holds the wrapped
        /// control, which Rb_Checked and ApplyParameters read back.
        /// </summary>
        private List<RadioButton> AllRadioButtonsParameters = null;
        /// <summary>
        /// Kept in the same order as the accepted entries of the group's Parameters list;
        /// ReinitBtn_Click resets each control from its own parameter.
        /// </summary>
        private List<BRIVAVIAParameterControl> AllParameters = null;
        /// <summary>
        /// Raised by the "Valider" button with this control as argument.
        /// </summary>
        public delegate void ParameterGroupControlClosed(BRIVAVIAParameterGroupControl inGroupControl);
        public event ParameterGroupControlClosed ControlClosed;

        /// <summary>
        /// Carries no data; subscribers must query the control, for example through IsModified or
        /// ApplyParameters.
        /// </summary>
        public delegate void ParameterGroupControlValueChanged();
        public event ParameterGroupControlValueChanged ValueChanged;

        public BRIVAVIAParameterGroupControl()
        {
            AllParameters = new List<BRIVAVIAParameterControl>();
            AllRadioButtonsParameters = new List<RadioButton>();
            InitializeComponent();

        }
        public void Clear()
        {
            AllParameters.Clear();
            AllRadioButtonsParameters.Clear();
            stack_parameters.Children.Clear();
            ToolGrid.Children.Clear();
        }
        /// <summary>
        /// ORs the children's flags and returns false when no parameter was accepted. Once one
        /// child reports true, the short-circuit skips IsModified on the remaining children.
        /// </summary>
        public Boolean IsModified()
        {
            Boolean lModified = false;

            foreach( BRIVAVIAParameterControl ParamControl in AllParameters )
            {
                lModified = lModified || ParamControl.IsModified();
            }

            return lModified;
        }
        /// <summary>
        /// The group last passed to SetData; null before the first call.
        /// </summary>
        public BRIVAVIAConfiguration.BRIVAVIAParameterGroup BRIVAVIAParameterGroup;
        /// <summary>
        /// Rebuilds the panel from scratch, so calling it again replaces the previous parameter
        /// controls in the stack panel and the previous buttons in the tool grid.
        /// </summary>
        public void SetData(BRIVAVIAConfiguration.BRIVAVIAParameterGroup inGroup)
        {
            String lAppPath = ElmeBex.IO.FHPath.ApplicationResourcesFolderPath();

            Clear();

            BRIVAVIAParameterGroup = inGroup;

            // Only the horizontal case is set here; otherwise the orientation declared in the XAML
            // stays.
            if (inGroup.IsHorizontalAlignement == true)
            {
                stack_parameters.Orientation = System.Windows.Controls.Orientation.Horizontal;
                stack_parameters.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            }

            // Counts only accepted exclusive parameters, so the first exclusive one that SetData
            // accepts gets the checked radio button, even after non-exclusive ones.
            int i = 0;
            foreach (BRIVAVIAConfiguration.BRIVAVIAParameter BRIVAVIAParam in inGroup.Parameters)
            {
                BRIVAVIAParameterControl ParamControl = new BRIVAVIAParameterControl();
                // A parameter rejected by the child's SetData is skipped entirely: no control, no
                // separator, and no entry in either list.
                if (ParamControl.SetData(BRIVAVIAParam) == true)
                {
                    ParamControl.ValueChanged += ParamControl_ValueChanged;

                    if ( BRIVAVIAParam.IsExclusive == true)
                    {
                        ParamControl.Margin = new Thickness(0, 0, 0, 0);

                        RadioButton rb = new RadioButton();
                        // The control is both the radio button's content and its Tag, so handlers
                        // can get back from the button to the control.
                        rb.Content = ParamControl;
                        rb.VerticalAlignment = VerticalAlignment.Center;
                        rb.Tag = ParamControl;
                        stack_parameters.Children.Add(rb);

                        // The handler is attached before IsChecked is set. Checking the first
                        // button therefore raises Rb_Checked, and so ValueChanged, during SetData,
                        // before that button is in AllRadioButtonsParameters.
                        rb.Checked += Rb_Checked;

                        // Example: for parameters [A non-exclusive, B exclusive, C exclusive], A
                        // is added plainly, B is checked and C is unchecked.
                        if ( i == 0)
                        {
                            rb.IsChecked = true;
                        }
                        else
                        {
                            rb.IsChecked = false;
                        }
                        rb.Margin = new Thickness(0, 10, 0, 0);

                        AllRadioButtonsParameters.Add(rb);
                        i++;
                    }
                    else
                    {
                        stack_parameters.Children.Add(ParamControl);
                    }

                    // Exclusive controls are listed here too, so reset and IsModified cover every
                    // accepted parameter.
                    AllParameters.Add(ParamControl);

                    // A separator follows every accepted control, including the last one.
                    Border b = new Border();
                    b.BorderThickness = new Thickness(0.05);
                    b.BorderBrush = Brushes.Black;
                    b.Margin = new Thickness(16, 16, 16, 16);
                    stack_parameters.Children.Add(b);
                }
            }

            // The reset button goes in ToolGrid column 1 and the validate button in column 3.
            Button btn = new Button();
            btn.Name = "ReinitButton";
            btn.Click += ReinitBtn_Click;
            btn.BorderBrush = Brushes.Black;
            btn.BorderThickness = new Thickness(1.0);
            btn.ToolTip = "Réinitialiser tous les filtres";
            btn.Margin = new Thickness(0, 4, 0, 4);


            String lResourcePath = ElmeBex.IO.FHPath.ApplicationResourcesFolderPath();

            Image img = new Image();

            btn.Content = "Réinitialiser les filtres";

            Grid.SetColumn(btn, 1);
            ToolGrid.Children.Add(btn);


            Button btn2 = new Button();
            btn2.Name = "CloseButton";
            btn2.Click += CloseButton_Click;
            btn2.BorderBrush = Brushes.Black;
            btn2.BorderThickness = new Thickness(1.0);
            btn2.ToolTip = "Valider les filtres définis";

            btn2.Content = "Valider";
            btn2.Margin = new Thickness(0, 4, 0, 4);

            Grid.SetColumn(btn2, 3);
            ToolGrid.Children.Add(btn2);
        }

        /// <summary>
        /// Each child is cleared and rebuilt from its own stored parameter, and ValueChanged is
        /// raised once afterwards. Which radio button is checked is left as it is.
        /// </summary>
        private void ReinitBtn_Click(object sender, RoutedEventArgs e)
        {
            foreach (BRIVAVIAParameterControl ParamControl in AllParameters)
            {
                ParamControl.Clear();
                ParamControl.SetData(ParamControl.mBRIVAVIAParameter);
            }

            ParamControl_ValueChanged();
        }

        private void ParamControl_ValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged();
        }

        /// <summary>
        /// Enables the checked button's control and disables the rest. Example: with buttons B and
        /// C, checking C enables C's control and disables B's.
        /// </summary>
        private void Rb_Checked(object sender, RoutedEventArgs e)
        {
            
            foreach(RadioButton rb in this.AllRadioButtonsParameters)
            {
                BRIVAVIAParameterControl paramctrl = rb.Tag as BRIVAVIAParameterControl;
                if (rb.IsChecked == true)
                {
                    paramctrl.IsEnabled = true;
                }
                else
                {
                    paramctrl.IsEnabled = false;
                }
            }

            if (ValueChanged != null)
                ValueChanged();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (ControlClosed != null)
                ControlClosed(this);
        }

        /// <summary>
        /// Returns a new list in the input order and leaves initialList untouched. A solution is
        /// kept only if every consulted control's ValidateSolution accepts it. Checking stops at
        /// the first rejection.
        /// </summary>
        public List<BRIVAVIASolution> ApplyParameters(List<BRIVAVIASolution> initialList)
        {
            List<BRIVAVIASolution> SolutionsList = new List<BRIVAVIASolution>();

            foreach (BRIVAVIASolution item in initialList)
            {
                Boolean Valid = true;

                // Once any exclusive parameter exists, non-exclusive controls are ignored here and
                // only checked buttons with a control in their Tag are consulted. If none is
                // checked, every solution passes.
                if ( this.AllRadioButtonsParameters.Count > 0)
                {
                    foreach (RadioButton rb in this.AllRadioButtonsParameters)
                    {
                        if ( rb.IsChecked == true)
                        {
                            BRIVAVIAParameterControl ctrl = rb.Tag as BRIVAVIAParameterControl;
                            if (ctrl != null)
                            {
                                Valid = Valid && ctrl.ValidateSolution(item);

                                if (Valid == false)
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // No exclusive parameters: every accepted control must validate the solution.
                    // With no controls at all, every solution passes.
                    foreach (BRIVAVIAParameterControl ctrl in AllParameters)
                    {
                        Valid = Valid && ctrl.ValidateSolution(item);

                        if (Valid == false)
                            break;
                    }
                }

                if (Valid == true)
                    SolutionsList.Add(item);
            }

            return SolutionsList;
        }
    }
}
