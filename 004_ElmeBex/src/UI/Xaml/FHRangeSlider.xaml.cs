/*
 * Keeps a lower and an upper WPF slider in step so they describe one range. Assigning
 * CurrentOptions configures both sliders, puts them at the two ends and fills the tick text.
 * Slider_ValueChanged then keeps lower at or below upper, refreshes the range text and raises
 * ValueChanged. The shared flag mUpdating makes the handler ignore value changes the control makes
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ElmeBex.UI.Xaml
{
    /// <summary>
    /// Two sliders over the same range: the first gives GetMinimum, the second GetMaximum.
    /// </summary>
    public partial class FHRangeSlider : UserControl
    {
        public class FHRangeSliderOptions
        {
            public enum TickDisplayKind
            {
                kNone,
                kString
            }

            public double MinValue = 0;
            public double MaxValue = 0;
            public List<double> ForcedTicks = new List<double>();
            public TickDisplayKind TicksDisplayKind = TickDisplayKind.kNone;
            public TickPlacement TicksPlacement = TickPlacement.None;
            public double TicksFrequency = 0;
            public int Precision = 1;
            public string Unit = "";
        }

        public delegate void RangeSliderValueChanged();
        public event RangeSliderValueChanged ValueChanged;

        private FHRangeSliderOptions mOptions = new FHRangeSliderOptions();
        /// <summary>
        /// True while the control sets slider values itself; Slider_ValueChanged then returns at
        /// once.
        /// </summary>
        private bool mUpdating = false;

        public FHRangeSlider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting the options resets the chosen range to MinValue..MaxValue.
        /// </summary>
        public FHRangeSliderOptions CurrentOptions
        {
            get { return mOptions; }
            set
            {
                mOptions = value;
                mUpdating = true;
                foreach (Slider slider in new Slider[] { mLowerSlider, mUpperSlider })
                {
                    slider.Minimum = mOptions.MinValue;
                    // Maximum never falls below Minimum: MinValue 10 with MaxValue 0 gives a
                    // 10..10 range.
                    slider.Maximum = Math.Max(mOptions.MinValue, mOptions.MaxValue);
                    slider.TickPlacement = mOptions.TicksPlacement;
                    slider.Ticks = new DoubleCollection(mOptions.ForcedTicks);
                    // Snapping is on when there are forced ticks or, below, a positive
                    // TicksFrequency; otherwise values move freely.
                    slider.IsSnapToTickEnabled = mOptions.ForcedTicks.Count > 0;
                    if (mOptions.TicksFrequency > 0)
                    {
                        slider.TickFrequency = mOptions.TicksFrequency;
                        slider.IsSnapToTickEnabled = true;
                    }
                }
                // These resets happen with mUpdating set, so ValueChanged is not raised for them.
                mLowerSlider.Value = mLowerSlider.Minimum;
                mUpperSlider.Value = mUpperSlider.Maximum;
                mTicksLabel.Visibility = mOptions.TicksDisplayKind == FHRangeSliderOptions.TickDisplayKind.kString ? Visibility.Visible : Visibility.Collapsed;
                // Duplicates are dropped and the ticks sorted, e.g. 5, 2, 5 with Unit "cm" gives
                // "2 cm  5 cm".
                mTicksLabel.Text = string.Join("  ", mOptions.ForcedTicks.Distinct().OrderBy(t => t).Select(t => Format(t)));
                mUpdating = false;
                UpdateLabel();
            }
        }

        public double GetMinimum()
        {
            return mLowerSlider.Value;
        }

        public double GetMaximum()
        {
            return mUpperSlider.Value;
        }

        private string Format(double inValue)
        {
            // Rounds to Precision decimals and adds the unit after a space, e.g. 3.14159 with
            // Precision 2 and Unit "m" gives "3.14 m"; the number uses the current culture.
            return Math.Round(inValue, mOptions.Precision).ToString() + (string.IsNullOrEmpty(mOptions.Unit) ? "" : " " + mOptions.Unit);
        }

        private void UpdateLabel()
        {
            mRangeLabel.Text = Format(GetMinimum()) + " - " + Format(GetMaximum());
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The null check covers calls made before both slider fields are assigned, as while
            // the XAML loads.
            if (mUpdating || mLowerSlider == null || mUpperSlider == null)
            {
                return;
            }
            // The minimum may not pass the maximum: the moved slider pushes the other.
            mUpdating = true;
            if (sender == mLowerSlider && mLowerSlider.Value > mUpperSlider.Value)
            {
                mUpperSlider.Value = mLowerSlider.Value;
            }
            else if (sender == mUpperSlider && mUpperSlider.Value < mLowerSlider.Value)
            {
                mLowerSlider.Value = mUpperSlider.Value;
            }
            // A push above raises a nested call that returns early, so ValueChanged fires once per
            // user move, after the pair is consistent.
            mUpdating = false;
            UpdateLabel();
            ValueChanged?.Invoke();
        }
    }
}
