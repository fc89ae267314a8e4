/*
 * Shows one filter parameter as a range slider, a drop-down of check boxes, a check-box list or a
 * check-box tree, depending on the parameter's configuration type. SetData must run first: it
 * stores the parameter, finds its property definition, gathers the distinct values found across
 * all solutions and fills the one matching widget. ValidateSolution, IsModified and Clear branch
 * on the same parameter type and read that widget back. The check-box and slider handlers raise
 * ValueChanged to notify subscribers. Two nested classes hold check state: a tree node that pushes
 * checks down to its children and up to its parent, and a flat item used by the list and the
 * drop-down.
 */
using ElmeBex.Maths;
using ElmeBex.UI.Xaml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BRIVAVIA.Dialogs.Controls
{
    /// <summary>
    /// Logique d'interaction pour ParameterControl.xaml
    /// </summary>
    public partial class BRIVAVIAParameterControl : UserControl
    {
        /// <summary>
        /// Node of the check-box tree with a three-state IsChecked, where null means its children
        /// disagree. Changing the state through the IsChecked property spreads the new value to
        /// every descendant, makes the parent recompute its own state, and raises PropertyChanged
        /// so bindings refresh.
        /// </summary>
        public class BRIVAVIACheckableTreeViewObject : INotifyPropertyChanged
        {
            /// <summary>
            /// Null for the root node. SetIsChecked follows this link upward when it propagates a
            /// change.
            /// </summary>
            private BRIVAVIACheckableTreeViewObject _parent;
            /// <summary>
            /// The constructor does not add the node to the parent's Children list; SetData adds
            /// each node itself after creating it.
            /// </summary>
            public BRIVAVIACheckableTreeViewObject(BRIVAVIACheckableTreeViewObject parent, string name, bool isChecked, bool isVirtual = false)
            {
                // Writes the backing field directly, so building a node never propagates a state
                // or raises an event.
                _IsChecked = isChecked;
                Name = name;
                Children = new List<BRIVAVIACheckableTreeViewObject>();
                this.IsVirtual = isVirtual;
                // Tag refers back to the node itself.
                this.Tag = this;
                _parent = parent;
            }

            public object Tag { get; set; }
            public bool IsVirtual { get; set; }

            public List<BRIVAVIACheckableTreeViewObject> Children { get; private set; }
            public bool IsInitiallySelected { get; private set; }
            public string Name { get; private set; }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Copies the handler into a local before the null test, so an unsubscribe between the
            /// test and the call cannot leave a null delegate to invoke.
            /// </summary>
            public void RaisePropertyChangedEvent(string propertyName)
            {
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Recursive and depth-first: each child's own descendants are added before the child,
            /// and the root passed in is never included. The filters apply to each child alone, not
            /// to its subtree, so a skipped virtual group still yields its leaves. Example: root
            /// holding virtual group G with leaves a (checked) and b (unchecked); GetItems(root,
            /// true, true) keeps a, drops b, skips G and returns [a].
            /// </summary>
            static public List<BRIVAVIACheckableTreeViewObject> GetItems(BRIVAVIACheckableTreeViewObject inParent, bool onlyNoVirtual, bool onlyChecked)
            {
                List<BRIVAVIACheckableTreeViewObject> _childrens = new List<BRIVAVIACheckableTreeViewObject>();
                foreach(var child in  inParent.Children)
                {
                    _childrens.AddRange(GetItems(child, onlyNoVirtual, onlyChecked));
                    if (onlyNoVirtual && child.IsVirtual) continue;
                    if (onlyChecked && (child.IsChecked == false)) continue;
                    _childrens.Add(child);
                }
                return _childrens;
            }

            /// <summary>
            /// Every non-virtual descendant, whatever its check state.
            /// </summary>
            static public List<BRIVAVIACheckableTreeViewObject> GetAllChildrens(BRIVAVIACheckableTreeViewObject inParent)
            {
                return GetItems(inParent, true, false);
            }

           

            /// <summary>
            /// Drops only nodes whose state is false; a node in the null state is not excluded.
            /// </summary>
            static public List<BRIVAVIACheckableTreeViewObject> GetCheckedChildrens(BRIVAVIACheckableTreeViewObject inParent)
            {
                return GetItems(inParent, true, true);
            }

            /// <summary>
            /// The constructor overwrites this starting value.
            /// </summary>
            private bool? _IsChecked = true;
            public bool? IsChecked
            {
                get { return _IsChecked; }
                // Assignments through the property, including from bindings, update both children
                // and parent.
                set { SetIsChecked(value, true, true); }
            }

            /// <summary>
            /// The early return when the value is unchanged ends propagation and also means no
            /// event is raised. A null value is never pushed down, so a parent moving to the mixed
            /// state keeps its children's individual states. Children are updated with updateParent
            /// false so the parent is not asked to recompute once per child. Example: a group with
            /// leaves a and b both true; unchecking a sets a to false, the group's VerifyCheckState
            /// finds true and false, sets the group to null without touching a or b, and then the
            /// group's own parent is checked in turn.
            /// </summary>
            public void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
            {
                if (value == _IsChecked)
                    return;

                _IsChecked = value;

                if (updateChildren && _IsChecked.HasValue)
                    this.Children.ForEach(c => c.SetIsChecked(_IsChecked, true, false));

                if (updateParent && _parent != null)
                    _parent.VerifyCheckState();

                this.RaisePropertyChangedEvent("IsChecked");
            }

            /// <summary>
            /// The result is the first child's state when all children share it, otherwise null.
            /// The comparison is on nullable values, so two null children count as equal. With no
            /// children the result would be null. The result is applied with updateChildren false,
            /// so the recomputed state never overwrites the children, while updateParent true
            /// carries the check on upward.
            /// </summary>
            private void VerifyCheckState()
            {
                bool? state = null;
                for (int i = 0; i < this.Children.Count; ++i)
                {
                    bool? current = this.Children[i].IsChecked;
                    if (i == 0)
                        state = current;
                    else if (state != current)
                    {
                        state = null;
                        break;
                    }
                }
                this.SetIsChecked(state, false, true);
            }
        }

        /// <summary>
        /// Flat check item used by the drop-down and the list. Setting IsChecked only stores the
        /// value and raises PropertyChanged, even when the value is unchanged. Keeping the master
        /// item and the other items consistent is left to OnCbObjectListCheckBoxChecked.
        /// </summary>
        public class FCBACBCheckableObject<T> : INotifyPropertyChanged
        {
            private bool? _IsChecked;
            private T _ObjectDataName;

            /// <summary>
            /// false from the constructor maps to Hidden, not Collapsed.
            /// </summary>
            public Visibility IsVisible { get; set; }
            public bool? IsChecked
            {
                get { return _IsChecked; }
                set
                {
                    _IsChecked = value;
                    RaisePropertyChangedEvent("IsChecked");
                }
            }
              public T ObjectDataName
                {
                get { return _ObjectDataName; }
                set
                {
                    _ObjectDataName = value;
                    RaisePropertyChangedEvent("ObjectDataName");
                }
            }
            public T ObjectData { get; set; }

            public bool IsVirtual { get; set; }
            public string Tag { get; set; }

            /// <summary>
            /// Sets only the display name: IsChecked stays null, ObjectData stays default, and
            /// IsVisible keeps the enum default.
            /// </summary>
            public FCBACBCheckableObject(T objectData)
            {
                ObjectDataName = objectData;
            }
            /// <summary>
            /// ObjectData holds the value used for matching, while ObjectDataName holds the
            /// displayed text, which may differ (the list indents it).
            /// </summary>
            public FCBACBCheckableObject(T objectData, T objectDataName, bool isChecked, bool isVisible, bool isVirtual = false)
            {
                IsChecked = isChecked;
                ObjectDataName = objectDataName;

                IsVisible = isVisible ? Visibility.Visible : Visibility.Hidden;
                IsVirtual = isVirtual;
                ObjectData = objectData;
                // OnCbObjectListCheckBoxChecked compares the sender check box's Tag with "Virtual"
                // to tell the master item from the others, so this string must match that test.
                Tag = isVirtual ? "Virtual" : "";
            }


            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same local-copy pattern as the tree node's version.
            /// </summary>
            public void RaisePropertyChangedEvent(string propertyName)
            {
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Raised without arguments after any check change or slider move.
        /// </summary>
        public delegate void ParameterControlValueChanged();
        public event ParameterControlValueChanged ValueChanged;


        // listener logics

        private bool mCbListenersBlocked = false;

        // 
        // data 
        //

        public BRIVAVIAConfiguration.BRIVAVIAParameter mBRIVAVIAParameter;
        /// <summary>
        /// Both fields are set by SetData, and the other methods read them assuming SetData has
        /// already run.
        /// </summary>
        public BRIVAVIAProperty mBRIVAVIAPropertyDefinition;

        public BRIVAVIAParameterControl()
        {
            // Builds the widgets declared in the XAML (parameter_label, parameter_cb,
            // parameter_slider, parameter_list, parameter_treeview_list, parameter_description)
            // that the methods below use.
            InitializeComponent();
        }

        /// <summary>
        /// Normalises a raw property string before it is parsed or compared. Only the parameter
        /// with this one fixed Id is changed; every other value passes through as it is. The result
        /// depends on mBRIVAVIAParameter, so it needs SetData to have run. Example: "REI 120"
        /// becomes "120", "REI90" becomes "90", and "45" is returned unchanged.
        /// </summary>
        public string ComputeSolutionValue(string inInitialValue)
        {
            if (this.mBRIVAVIAParameter.Id == "D2EEA4D8-0289-40EF-B402-BD53246EDB9F")
            {
                string solutionValue = inInitialValue;
                // The "REI " test has to come first: checking "REI" alone would strip three
                // characters and leave " 120". The test is Contains, but the characters removed
                // are always the first four or three, wherever the marker appears.
                if (inInitialValue.Contains("REI "))
                {
                    solutionValue = inInitialValue.Substring(4);
                }
                else if (inInitialValue.Contains("REI"))
                {
                    solutionValue = inInitialValue.Substring(3);
                }
                return solutionValue;
            }
            return inInitialValue;
        }

        /// <summary>
        /// Reports whether a solution passes this filter. For a range parameter, the solution's
        /// value must lie between the slider's current handles, bounds included. For the check-box
        /// kinds, the solution's value must be among the checked, non-virtual entries. A missing
        /// property, a value that does not parse, or an unhandled fake-property id all give false.
        /// </summary>
        public bool ValidateSolution(BRIVAVIASolution inSolution)
        {
            if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIARangeParameter)
            {
                // These are the user's current handle positions, not the full bounds stored in
                // CurrentOptions.
                double inputMinimum = this.parameter_slider.GetMinimum();
                double inputMaximum = this.parameter_slider.GetMaximum();

                // Fake properties are handled one identifier at a time. Some are read from
                // solution fields instead of the Properties collection.
                if ( mBRIVAVIAPropertyDefinition.IsBRIVAVIAFakeProperty() )
                {
                    if( mBRIVAVIAPropertyDefinition.Guid == "#PAREMENT_THICKNESS"
                        )
                    {
                        // A solution without an external parement is treated as thickness 0.
                        // GetAllPossiblesValues lists 0 for such solutions, so 0 lies inside the
                        // slider's full range.
                        if ( inSolution.ExternalParement != null )
                        {
                            if (
                                    FHDouble.IsHigherOrEqual(inSolution.ExternalParement.Thickness, inputMinimum )
                                    && FHDouble.IsLowerOrEqual(inSolution.ExternalParement.Thickness, inputMaximum )
                                )
                            {
                                return true;
                            }
                            
                        } else
                        {
                            if ( FHDouble.IsHigherOrEqual(0, inputMinimum)
                                    && FHDouble.IsLowerOrEqual(0, inputMaximum) )
                            {
                                return true;
                            }
                        }
                    }
                    else if (mBRIVAVIAPropertyDefinition.Guid == "E101C02C-C094-474F-9956-27F388FA2489" )
                    {
                        // Find on a list of key/value pairs returns a default pair, with null key
                        // and value, when nothing matches. That is why an empty Value means the
                        // property is absent. The value is read with Int32.Parse, which throws
                        // FormatException on non-integer text rather than returning false. The
                        // bounds are compared with plain operators, without FHDouble tolerance.
                        KeyValuePair<string, string> kvp_height = inSolution.Properties.ToList().Find(x => x.Key == mBRIVAVIAPropertyDefinition.Guid);
                        if (string.IsNullOrEmpty(kvp_height.Value) == false)
                        {
                            int _height = Int32.Parse(kvp_height.Value);
                            if( inputMinimum <= _height && inputMaximum >= _height)
                            {
                                return true;
                            }
                        }
                    }
                    else if( mBRIVAVIAPropertyDefinition.Guid == "#SECTION_DEPTH"
                        || mBRIVAVIAPropertyDefinition.Guid == "#SECTION_WIDTH" )
                    {
                        // Section depth and width are stored under their own keys and are checked
                        // like ordinary properties, after the same normalisation.
                        KeyValuePair<string, string> kvp = inSolution.Properties.ToList().Find(x => x.Key == mBRIVAVIAPropertyDefinition.Guid);
                        if (string.IsNullOrEmpty(kvp.Key) == false)
                        {
                           
                            string value_string = ComputeSolutionValue(kvp.Value);
                            if (FHDouble.FromString(value_string, out double val))
                            {
                                if (FHDouble.IsHigherOrEqual(val, inputMinimum)  &&
                                    FHDouble.IsLowerOrEqual(val, inputMaximum) )
                                {
                                    return true;
                                }
                            }
                        }
                    }

                } else
                {
                    // Ordinary property looked up by the definition's Guid. An absent key yields
                    // the default pair, whose null Key fails the test below and leads to false.
                    KeyValuePair<string, string> kvp = inSolution.Properties.ToList().Find(x => x.Key == mBRIVAVIAPropertyDefinition.Guid);
                    if (string.IsNullOrEmpty(kvp.Key) == false)
                    {
                        string value_string = ComputeSolutionValue(kvp.Value);

                        if (FHDouble.FromString(value_string, out double val))
                        {
                            if (
                                FHDouble.IsHigherOrEqual(val, inputMinimum)  &&
                                FHDouble.IsLowerOrEqual(val, inputMaximum) )
                            {
                                return true;
                            }
                        }
                    }
                }
            } else
            if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxCBParameter ||
                mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxListParameter ||
                mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxTreeViewParameter
                )
            {
                // Collects the selected values as strings, to be compared with the solution's
                // value further down.
                List<string> inputChecked = new List<string>();
                if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxListParameter)
                {
                    // Uses ObjectData, the raw value, because the list's display names carry a
                    // three-space indent.
                    foreach (FCBACBCheckableObject<string> o in this.parameter_list.Items)
                    {
                        // Skips the master "Tous" item, which is virtual.
                        if (o.IsVirtual) continue;
                        if ((o.IsChecked == true))
                        {
                            inputChecked.Add(o.ObjectData);
                        }
                    }
                }else if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxCBParameter)
                {
                    foreach (FCBACBCheckableObject<string> o in this.parameter_cb.Items)
                    {
                        // Skips the virtual "Filtrer..." header, which sits at index 0 while the
                        // drop-down is closed.
                        if (o.IsVirtual) continue;
                        if (o.IsChecked == true)
                        {
                            inputChecked.Add(o.ObjectData);
                        }
                    }
                } else if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxTreeViewParameter)
                {
                    // The tree view holds a single root built by SetData. Only checked non-virtual
                    // leaves count, by Name, so group nodes never enter the list.
                    foreach (var rootFilterTreeItem in parameter_treeview_list.Items)
                    {
                        var verticalServicesFilter = rootFilterTreeItem;
                        var items = BRIVAVIACheckableTreeViewObject.GetCheckedChildrens((BRIVAVIACheckableTreeViewObject)verticalServicesFilter);
                        foreach (var item in items)
                        {
                            inputChecked.Add(item.Name);
                        }

                    }
                }

                if (mBRIVAVIAPropertyDefinition.IsBRIVAVIAFakeProperty())
                {
                    if (mBRIVAVIAPropertyDefinition.Guid == "#FAMILY_NAME")
                    {
                        // The family filter matches on the solution's Name.
                        return inputChecked.Contains(inSolution.Name);
                    }
                    else if (mBRIVAVIAPropertyDefinition.Guid == "#PAREMENT_NAME")
                    {
                        // "Sans" stands for solutions with no external parement. It matches the
                        // placeholder GetAllPossiblesValues adds, so checking it keeps those
                        // solutions.
                        return inputChecked.Contains(inSolution.ExternalParement == null ? "Sans" : inSolution.ExternalParement.Name);
                    }
                    else if (mBRIVAVIAPropertyDefinition.Guid == "#MATERIAL_NAME")
                    {
                        // Material values are compared exactly as stored, without
                        // ComputeSolutionValue.
                        KeyValuePair<string, string> kvp = inSolution.Properties.ToList().Find(x => x.Key == mBRIVAVIAPropertyDefinition.Guid);
                        if (string.IsNullOrEmpty(kvp.Key) == false)
                        {
                            return inputChecked.Contains(kvp.Value);
                        }
                    }

                }
                else
                {
                    KeyValuePair<string, string> kvp = inSolution.Properties.ToList().Find(x => x.Key == mBRIVAVIAPropertyDefinition.Guid);
                    if (string.IsNullOrEmpty(kvp.Key) == false)
                    {
                        // The stored value goes through ComputeSolutionValue before the membership
                        // test.
                        return inputChecked.Contains(ComputeSolutionValue(kvp.Value));
                    }
                }

            }
            // Reached for unhandled parameter types, missing properties, unparsable values and
            // values outside the range or selection.
            return false;
        }


        /// <summary>
        /// Walks every solution in BRIVAVIASolutionsManager.AllSolutions and collects distinct
        /// strings in first-seen order. That order becomes the display order of list, drop-down and
        /// tree entries. Fake properties draw their values from solution fields or from a separate
        /// height table; all other properties are read by key.
        /// </summary>
        private List<string> GetAllPossiblesValues(BRIVAVIAProperty propertyDefinition)
        {
            // collect all property values
            List<string> _allPropertyValues = new List<string>();
            foreach (BRIVAVIASolution s in BRIVAVIASolutionsManager.AllSolutions)
            {

                if (propertyDefinition.IsBRIVAVIAFakeProperty())
                {

                    if (propertyDefinition.Guid == "#FAMILY_NAME")
                    {
                        if (!_allPropertyValues.Contains(s.Name))
                        {
                            _allPropertyValues.Add(s.Name);
                        }
                    }
                    else if (propertyDefinition.Guid == "#PAREMENT_NAME")
                    {
                        // "Sans" stands in for a missing parement, and ValidateSolution uses the
                        // same text.
                        string _paremntName = "Sans";
                        if (s.ExternalParement != null)
                        {
                            _paremntName = s.ExternalParement.Name;
                        }
                        if (!_allPropertyValues.Contains(_paremntName))
                        {
                            _allPropertyValues.Add(_paremntName);
                        }
                    }
                    else if (propertyDefinition.Guid == "#PAREMENT_THICKNESS")
                    {
                        // A missing parement contributes "0". SetData later parses these strings
                        // to set the slider bounds.
                        int _paremntThickness = 0;
                        if (s.ExternalParement != null)
                        {
                            _paremntThickness = s.ExternalParement.Thickness;
                        }

                        if (!_allPropertyValues.Contains(_paremntThickness.ToString()))
                        {
                            _allPropertyValues.Add(_paremntThickness.ToString());
                        }
                    }
                    else if (propertyDefinition.Guid == "E101C02C-C094-474F-9956-27F388FA2489")
                    {
                        // The heights come from GetHeights rather than from the solution. Because
                        // this sits inside the per-solution loop, nothing is collected when there
                        // are no solutions. The Contains check stops repeated passes from adding
                        // duplicates.
                        List<BRIVAVIAIntermediarFloorSolivesHeight> heights = BRIVAVIAIntermediarFloorSolivesHeight.GetHeights();
                        foreach (var heightOne in heights)
                        {
                            foreach (var heightOneVal in heightOne.Heights)
                            {
                                if (!_allPropertyValues.Contains(heightOneVal))
                                {
                                    _allPropertyValues.Add(heightOneVal);
                                }
                            }
                        }
                    }
                    else if (propertyDefinition.Guid == "#MATERIAL_NAME" || 
                        propertyDefinition.Guid == "#SECTION_DEPTH" ||
                        propertyDefinition.Guid == "#SECTION_WIDTH" )
                    {
                        // These three fake identifiers are stored as ordinary keyed properties.
                        KeyValuePair<string, string> kvp = s.Properties.ToList().Find(x => x.Key == propertyDefinition.Guid);
                        if (string.IsNullOrEmpty(kvp.Key) == false)
                        {
                            if (!_allPropertyValues.Contains(kvp.Value))
                            {
                                _allPropertyValues.Add(kvp.Value);
                            }
                        }
                    }


                } else
                {
                    // Values are kept raw; SetData applies ComputeSolutionValue only when it
                    // parses them for a range.
                    KeyValuePair<string, string> kvp = s.Properties.ToList().Find(x => x.Key == propertyDefinition.Guid);
                    if (string.IsNullOrEmpty(kvp.Key) == false)
                    {
                       if (!_allPropertyValues.Contains(kvp.Value))
                        {
                            _allPropertyValues.Add(kvp.Value);
                        }
                    }
                }



               
            }
            return _allPropertyValues;
        }

        /// <summary>
        /// Drop-down check boxes have no master item to keep in sync, so this only forwards the
        /// change, and it ignores mCbListenersBlocked.
        /// </summary>
        private void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged();
            }
        }

        /// <summary>
        /// Tree propagation is handled by the node class itself. This handler returns early while
        /// the list handler has the flag set, and otherwise forwards ValueChanged.
        /// </summary>
        private void OnCbObjectTreeViewCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            if (this.mCbListenersBlocked == true) return;
            this.mCbListenersBlocked = true;
            this.mCbListenersBlocked = false;
            if (this.ValueChanged != null)
            {
                this.ValueChanged();
            }
        }

        /// <summary>
        /// Keeps the master "Tous" item at index 0 and the value items consistent, then raises
        /// ValueChanged. The flag is set during the update, so if the item changes made below
        /// re-enter this handler, those calls return at once. The item-count check ignores events
        /// fired before SetData has filled the list.
        /// </summary>
        private void OnCbObjectListCheckBoxChecked(object sender, RoutedEventArgs e)
        {
           
            if (this.mCbListenersBlocked == true) return;

            // do not do anything if list is not built... (for example at construct for exemple ...)
            if (this.parameter_list.Items.Count == 0 ) return;
            this.mCbListenersBlocked = true;
            CheckBox cb = sender as CheckBox;
            string cbTag = cb.Tag as string;
            // An indeterminate check box counts as unchecked here.
            bool cbIsChecked = (cb.IsChecked == true);

            // SetData always adds the master item first, so it is found at index 0.
            var masterObject = parameter_list.Items[0] as FCBACBCheckableObject<string>;
            // The master item was clicked, so every value item takes its state. Example: checking
            // "Tous" sets every value item to true.
            if( cbTag == "Virtual" )
            {

                List<FCBACBCheckableObject<string>> childrens = new List<FCBACBCheckableObject<string>>();

                // Children are gathered only for the list parameter type; otherwise the loop below
                // has nothing to update.
                if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxListParameter)
                {
                    for (int i = 1; i < parameter_list.Items.Count; i++)
                    {
                        var cbConfigurerationObject = parameter_list.Items[i] as FCBACBCheckableObject<string>;
                        childrens.Add(cbConfigurerationObject);
                    }
                }

               
                foreach (var c in childrens)
                {
                    c.IsChecked = cbIsChecked;
                    c.RaisePropertyChangedEvent(nameof(c.IsChecked));
                }

            } else
            {
                // A value item was clicked, so the master item's state is recomputed: true if all
                // value items are true, false if all are false, null otherwise. Example: three
                // values with two checked gives null. A null item clears both flags and also gives
                // null. With no value items both flags stay true and the master becomes true.
                bool checkCanBeAll = true;
                bool checkCanBeNone = true;

                for (int i = 1; i < parameter_list.Items.Count; i++)
                {
                    var cbConfigurerationObject = parameter_list.Items[i] as FCBACBCheckableObject<string>;

                    checkCanBeAll  = checkCanBeAll && (cbConfigurerationObject.IsChecked == true );
                    checkCanBeNone = checkCanBeNone && ( (cbConfigurerationObject.IsChecked == false) );

                }
                if (checkCanBeAll)
                {
                    masterObject.IsChecked = true;
                } else if (checkCanBeNone)
                {
                    masterObject.IsChecked = false;
                } else
                {
                    masterObject.IsChecked = null;
                }

            }
               
           

            // The flag is cleared before ValueChanged is raised, so check changes made by
            // subscribers are handled normally again.
            mCbListenersBlocked = false;

            if (this.ValueChanged != null)
            {
                this.ValueChanged();
            }
        }


        /// <summary>
        /// Reports whether the user has narrowed the selection from its initial full state.
        /// </summary>
        public bool IsModified()
        {
            if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIARangeParameter)
            {
                // Solution values
                double maxSolutionFromProperty = this.parameter_slider.CurrentOptions.MaxValue;
                // CurrentOptions holds the full value span that SetData computed from all
                // solutions.
                double minSolutionFromProperty = this.parameter_slider.CurrentOptions.MinValue;

                // A range counts as modified when the upper handle sits below the maximum or the
                // lower handle above the minimum, using FHDouble's tolerance comparisons.
                return FHDouble.IsLower(this.parameter_slider.GetMaximum(), maxSolutionFromProperty) ||
                    FHDouble.IsHigher(this.parameter_slider.GetMinimum(), minSolutionFromProperty);
            }
            
            if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxCBParameter )
            {
                // Becomes true when any non-virtual item is explicitly false, and then stays true.
                // Items in the null state do not count.
                bool hasSome = false;
                foreach (FCBACBCheckableObject<string> o in this.parameter_cb.Items)
                {
                    if (o.IsVirtual) continue;
                    if (!hasSome)
                    {
                        hasSome = (o.IsChecked == false);
                    }
                }
                return hasSome;
            }

            if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxListParameter)
            {
                bool hasSome = false;
                foreach (FCBACBCheckableObject<string> o in this.parameter_list.Items)
                {
                    if (o.IsVirtual) continue;
                    if (!hasSome)
                    {
                        hasSome = (o.IsChecked == false);
                    }
                }
                return hasSome;
            }

            if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxTreeViewParameter)
            {
                bool hasSome = false;
                foreach (var rootTreeViewItem in parameter_treeview_list.Items)
                {
                    // Covers every non-virtual node under each root, which are the leaves because
                    // SetData makes group nodes virtual.
                    var allChildrens = BRIVAVIACheckableTreeViewObject.GetAllChildrens((BRIVAVIACheckableTreeViewObject)rootTreeViewItem);
                    foreach (var c in allChildrens)
                    {
                        if( !hasSome)
                        {
                            hasSome = c.IsChecked == false;
                        }
                    }
                }
                return hasSome;
            }

            // Parameter types not handled above are never reported as modified.
            return false;
        }

    /// <summary>
    /// Empties the item collection of the widget in use. Range sliders are left as they are, and
    /// the stored parameter, definition and visibilities are kept. SetData appends to the item
    /// collections without emptying them, so Clear is what removes earlier items before the control
    /// is filled again.
    /// </summary>
    public void Clear()
        {
            if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIARangeParameter)
            {
            }
            else if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxCBParameter)
            {
                this.parameter_cb.Items.Clear();
            }
            else if (mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxListParameter)
            {
                this.parameter_list.Items.Clear();
            }  else if ((mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxTreeViewParameter))
            {
                this.parameter_treeview_list.Items.Clear();
            }
        }

        /// <summary>
        /// Sets up the control for one parameter. It returns false when no property definition has
        /// a Guid equal to the parameter's Id; in that case only the two fields change and nothing
        /// on screen is touched. Otherwise it labels the control, hides all four widgets, fills and
        /// shows the one matching the parameter type, and shows the description when there is one.
        /// </summary>
        public bool SetData(BRIVAVIAConfiguration.BRIVAVIAParameter inParameter)
        {
            this.mBRIVAVIAParameter = inParameter;
            this.mBRIVAVIAPropertyDefinition = BRIVAVIAPropertyManager.Get().CurrentDictionnary.Find(x => x.Guid == inParameter.Id);
            if (this.mBRIVAVIAPropertyDefinition != null)
            {
                string parameterName = inParameter.Name;
                if (string.IsNullOrEmpty(parameterName))
                {
                    // An empty parameter name falls back to the definition's name.
                    parameterName = this.mBRIVAVIAPropertyDefinition.Name;
                }


                this.parameter_label.Text = parameterName;

                this.parameter_cb.Visibility = Visibility.Hidden;
                this.parameter_slider.Visibility = Visibility.Hidden;
                this.parameter_list.Visibility = Visibility.Hidden;
                this.parameter_treeview_list.Visibility = Visibility.Hidden;


                // collect all property values
                List<string> _allPropertyValues = GetAllPossiblesValues(this.mBRIVAVIAPropertyDefinition);
                // initialize control
                
                if (this.mBRIVAVIAParameter is BRIVAVIAConfiguration.BRIVAVIARangeParameter)
                {
                    // The bounds start at the opposite extremes, so the first parsed value
                    // replaces both. If no value parses, the slider receives Double.MaxValue as
                    // minimum and Double.MinValue as maximum. Example: for the normalised
                    // parameter, values "REI 30", "REI 60" and "90" give a range of 30 to 90.
                    double _min = Double.MaxValue;
                    double _max = Double.MinValue;
                    foreach (string propVal in _allPropertyValues)
                    {
                        string value_string = this.ComputeSolutionValue( propVal );

                        if ( FHDouble.FromString(value_string, out double val) )
                        {
                            if ( FHDouble.IsLower(val, _min) )
                            {
                                _min = val;
                            }
                            if (FHDouble.IsHigher(val, _max))
                            {
                                _max = val;
                            }
                        }
                    }

                    BRIVAVIAConfiguration.BRIVAVIARangeParameter rangeParam = inParameter as BRIVAVIAConfiguration.BRIVAVIARangeParameter;
                    FHRangeSlider.FHRangeSliderOptions options = new FHRangeSlider.FHRangeSliderOptions();
                    options.MinValue = _min;
                    options.MaxValue = _max;

                    // forced ticks ?
                    if( rangeParam.HasFixedValues)
                    {
                        // With fixed values, each value that parses becomes a forced tick, shown
                        // as a string label below the track.
                        foreach (string propVal in _allPropertyValues)
                        {
                        
                            string value_string = this.ComputeSolutionValue(propVal);

                            if (FHDouble.FromString(value_string, out double val))
                            {
                                options.ForcedTicks.Add(val);
                            }
                        }
                        options.TicksDisplayKind = FHRangeSlider.FHRangeSliderOptions.TickDisplayKind.kString;
                        options.TicksPlacement = TickPlacement.BottomRight;
                    }

                    // The tick frequency is set only when positive; otherwise the slider keeps its
                    // default.
                    if (rangeParam.Frequency > 0 )
                    {
                        options.TicksFrequency = rangeParam.Frequency;
                    }

                    // Precision defaults to 1 and is replaced only by a positive configured value.
                    options.Precision = 1;

                    if( rangeParam.Precision > 0 )
                    {
                        options.Precision = rangeParam.Precision;
                    }

                    if ( !string.IsNullOrEmpty(mBRIVAVIAPropertyDefinition.UnitString)  )
                    {
                        options.Unit = mBRIVAVIAPropertyDefinition.UnitString;
                    } else {
                        options.Unit = "";
                    }

                    // The parameter's own unit takes priority over the unit in the property
                    // definition.
                    if( !string.IsNullOrEmpty(  inParameter.UnitString) )
                    {
                        options.Unit = inParameter.UnitString;
                    }

                    this.parameter_slider.CurrentOptions = options;

                    this.parameter_slider.Visibility = Visibility.Visible;

                }
                else if (inParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxCBParameter)
                {
                    // header   parameter_label
                    parameter_cb.Items.Add(new FCBACBCheckableObject<string>("", "Filtrer...", false, false, true));

                    // After the virtual, hidden, unchecked "Filtrer..." header, every value is
                    // added checked and visible, so IsModified starts out false.
                    foreach (string propVal in _allPropertyValues)
                    {
                        parameter_cb.Items.Add(new FCBACBCheckableObject<string>(propVal,propVal, true, true, false));
                    }
                    // Selecting the header makes it the text the closed drop-down shows.
                    parameter_cb.SelectedIndex = 0;
                    parameter_cb.Visibility = Visibility.Visible;
                }
                else if (inParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxListParameter)
                {
                    // header   parameter_label
                    parameter_list.Items.Add(new FCBACBCheckableObject<string>("Tous", "Tous", true, true, true));

                    // Follows the virtual "Tous" master item. The display name is indented by
                    // three spaces, while ObjectData keeps the raw value for matching.
                    foreach (string propVal in _allPropertyValues)
                    {
                        parameter_list.Items.Add(new FCBACBCheckableObject<string>(propVal, "   " + propVal, true, true, false));
                    }

                    parameter_list.Visibility = Visibility.Visible;
                } else if (inParameter is BRIVAVIAConfiguration.BRIVAVIACheckBoxTreeViewParameter) {

                    var param = inParameter as BRIVAVIAConfiguration.BRIVAVIACheckBoxTreeViewParameter;
                    // The root is a virtual "Tous" node, so it is never counted as a value.
                    BRIVAVIACheckableTreeViewObject rootObject = new BRIVAVIACheckableTreeViewObject(null, "Tous", true, true);
                    // With top-level names configured, one virtual group node is made per name.
                    // TopLevelVisibleNames and TopLevelItems are read by the same index, so
                    // TopLevelItems needs at least as many entries. Leaves join a group when they
                    // start with its TopLevelItems entry, ignoring case. Example: an entry "A"
                    // takes the value "a-12". A value matching several prefixes appears under each
                    // group. A value matching none is left out of the tree, so it can never be
                    // checked.
                    if (param.TopLevelItemsVisibleNames.Count > 0)
                    {
                        for (int i = 0; i < param.TopLevelItemsVisibleNames.Count; i++)
                        {
                            BRIVAVIACheckableTreeViewObject childRootObject = new BRIVAVIACheckableTreeViewObject(rootObject, param.TopLevelItemsVisibleNames[i], true, true);
                            string initialCriteria = param.TopLevelItems[i].ToLower();
                            foreach (string propVal in _allPropertyValues)
                            {
                                if (propVal.ToLower().StartsWith(initialCriteria))
                                {
                                    BRIVAVIACheckableTreeViewObject sub = new BRIVAVIACheckableTreeViewObject(childRootObject, propVal, true, false);
                                    childRootObject.Children.Add(sub);
                                }
                            }
                            rootObject.Children.Add(childRootObject);
                        }
                    } else
                    {
                        // Without groups, every value becomes a direct leaf of the root.
                        foreach (string propVal in _allPropertyValues)
                        {
                            BRIVAVIACheckableTreeViewObject sub = new BRIVAVIACheckableTreeViewObject(rootObject, propVal, true, false);
                            rootObject.Children.Add(sub);
                        }
                    }
                    // The tree view holds only this root, which ValidateSolution and IsModified
                    // iterate through.
                    parameter_treeview_list.Items.Add(rootObject);

                    parameter_treeview_list.Visibility = Visibility.Visible;
                }


                // The description is shown only when it is not blank; otherwise its visibility is
                // left unchanged.
                if (!string.IsNullOrWhiteSpace(inParameter.Description))
                { 
                    parameter_description.Text = inParameter.Description;
                    parameter_description.Visibility = Visibility.Visible;
                }

                return true;
            }

            return false;
        }



        /// <summary>
        /// Reads the slider's lower handle, which is meaningful only for range parameters.
        /// </summary>
        public double GetMinimum()
        {
            return this.parameter_slider.GetMinimum();
        }


        /// <summary>
        /// Reads the slider's upper handle, which is meaningful only for range parameters.
        /// </summary>
        public double GetMaximum()
        {
            return this.parameter_slider.GetMaximum();
        }

        /// <summary>
        /// Puts the "Filtrer..." header back at index 0 and selects it, so the closed drop-down
        /// shows it again.
        /// </summary>
        private void parameter_cb_DropDownClosed(object sender, EventArgs e)
        {
            this.parameter_cb.Items.Insert(0, new FCBACBCheckableObject<string>("", "Filtrer...", false, false, true));
            this.parameter_cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Removes the header while the list is open, so only value items are shown. This assumes
        /// index 0 still holds the header, which SetData and the close handler put there.
        /// </summary>
        private void parameter_cb_DropDownOpened(object sender, EventArgs e)
        {
            this.parameter_cb.Items.RemoveAt(0);
        }

        /// <summary>
        /// Forwards slider movement to subscribers as ValueChanged.
        /// </summary>
        private void parameter_slider_ValueChanged()
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged();
            }
        }
    }
}
