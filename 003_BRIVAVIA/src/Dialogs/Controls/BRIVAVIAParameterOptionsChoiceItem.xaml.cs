/*
 * A clickable option tile that shows an icon and a group name. Hovering bolds the label and
 * animates the thumbnail margin. Leaving reverses both, unless the tile is selected. Select marks
 * the tile; deselecting restores the normal weight and runs the leave animation. SetFilterActives
 * swaps the icon between its normal and active images, and a left click raises ItemClicked with
 * the tile.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace BRIVAVIA.Dialogs.Controls
{
    /// <summary>
    /// Logique d'interaction pour BRIVAVIAParameterOptionsChoiceItem.xaml
    /// </summary>
    public partial class BRIVAVIAParameterOptionsChoiceItem : System.Windows.Controls.UserControl
    {
        public delegate void ItemClickedHandler(BRIVAVIAParameterOptionsChoiceItem item);
        public event ItemClickedHandler ItemClicked;

        /// <summary>
        /// Set by SetData and also shown as the label text.
        /// </summary>
        public String GroupName { get; set; }

        /// <summary>
        /// Both images are loaded once in SetData and swapped by SetFilterActives.
        /// </summary>
        private BitmapSource mFilterActiveImage;
        private BitmapSource mFilterNoActiveImage;
        private BRIVAVIA_Configurator2 ParentWindow;

        public BRIVAVIAParameterOptionsChoiceItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both icon strings go through the Uri constructor, so each must be an absolute URI; a
        /// relative string throws UriFormatException. The tile starts with the inactive image.
        /// </summary>
        public void SetData(BRIVAVIA_Configurator2 inMainWindow, String inIcon, String inIconActive, String inGroupName)
        {
            ParentWindow = inMainWindow;

            GroupName = inGroupName;

            var iconImg = new BitmapImage(new Uri(inIcon));
            this.thumbnail.Source = iconImg;
            mFilterNoActiveImage = iconImg;

            var icons = new BitmapImage(new Uri(inIconActive));
            this.mFilterActiveImage = icons;
            

            this.LabelOptionName.Content = inGroupName;
        }

        private void Grid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ItemClicked != null)
                ItemClicked(this);
        }

        private void Grid_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.LabelOptionName.FontWeight = FontWeights.Bold;

            AnimateGrid(true);

        }

        /// <summary>
        /// A selected tile keeps its bold label and raised thumbnail when the mouse leaves.
        /// </summary>
        private void Grid_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.IsSelected == true)
                return;

            this.LabelOptionName.FontWeight = FontWeights.SemiBold;

            AnimateGrid(false);
        }

        /// <summary>
        /// Only the target thickness reaches the animation. Entering animates the thumbnail margin
        /// to (0,8,0,0) over 170 ms, and leaving swaps the values so the target is (0,4,0,4).
        /// </summary>
        private void AnimateGrid(Boolean inEnterMode)
        {
            Thickness SMALL = new Thickness(0, 4, 0, 4);
            Thickness HIGH = new Thickness(0, 8, 0, 0);

            int iMarginRow = 1;
            int iImageRow = 3;

            if (this.AreFiltersActive == true)
            {
                iMarginRow = iMarginRow + 1;
                iImageRow = iImageRow + 1;
            }

            // Leave mode swaps the pair of thicknesses (and the pair of row numbers), turning the
            // enter target into the leave target.
            if (inEnterMode == false)
            {
                Thickness t = SMALL;
                SMALL = HIGH;
                HIGH = t;
                int iTemp = iMarginRow;
                iMarginRow = iImageRow;
                iImageRow = iTemp;
            }

            // No From value is given, so the animation starts at the current margin. An
            // interrupted hover animation continues from where it stopped rather than jumping.
            ThicknessAnimation ImgAnim = new ThicknessAnimation(HIGH, TimeSpan.FromMilliseconds(170));
            Storyboard.SetTargetName(ImgAnim, this.thumbnail.Name);
            Storyboard.SetTargetProperty(ImgAnim, new PropertyPath(FrameworkElement.MarginProperty));

            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(ImgAnim);
            storyboard.Begin(this);
        }

        /// <summary>
        /// Deselecting also runs the leave animation, because a selected tile skipped it on
        /// MouseLeave.
        /// </summary>
        public void Select(Boolean inValue)
        {
            this.IsSelected = inValue;

            if (inValue == true)
                this.LabelOptionName.FontWeight = System.Windows.FontWeights.Bold;
            else
            {
                this.LabelOptionName.FontWeight = FontWeights.SemiBold;
                AnimateGrid(false);
            }
        }

        public Boolean IsSelected { get; set; }

        /// <summary>
        /// Records the state and shows the matching image loaded in SetData; it must be called
        /// after SetData, or the image is null.
        /// </summary>
        public void SetFilterActives(Boolean inValue)
        {
            this.AreFiltersActive = inValue;

            if (inValue == true)
                this.thumbnail.Source = mFilterActiveImage;
            else
                this.thumbnail.Source = mFilterNoActiveImage;
        }

        public Boolean AreFiltersActive { get; set; }
    }
}
