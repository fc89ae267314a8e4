/*
 * A list entry showing an image and a label, identified by an Id string. SetData fills it and may
 * disable it. A left click raises ItemClicked with the entry. Select sets the rectangle's Tag to
 * "Selected" or to an empty string.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace BRIVAVIA.Dialogs.Controls
{
    /// <summary>
    /// Logique d'interaction pour BRIVAVIAParoisKindListBoxItem.xaml
    /// </summary>
    public partial class BRIVAVIAParoisKindListBoxItem : System.Windows.Controls.UserControl
    {
        public delegate void ItemClickedHandler(BRIVAVIAParoisKindListBoxItem item);
        public event ItemClickedHandler ItemClicked;

        public BRIVAVIAParoisKindListBoxItem()
        {
            InitializeComponent();
        }

        private BRIVAVIA_Configurator2 ParentWindow;

        /// <summary>
        /// inImgPath must be an absolute URI for the Uri constructor. An entry passed inIsEnabled
        /// false is still displayed but disabled.
        /// </summary>
        public void SetData(BRIVAVIA_Configurator2 inMainWindow, String inImgPath, String inLabel, String inId, Boolean inIsEnabled = true)
        {
            var lImg = new BitmapImage(new Uri(inImgPath));
            this.thumbnail.Source = lImg;

            this.label.Content = inLabel;

            this.Id = inId;

            ParentWindow = inMainWindow;

            this.IsEnabled = inIsEnabled;

        }

        public void Select(Boolean inValue)
        {
            this.rectangle.Tag = inValue == true ? "Selected" : "";
        }

        public String Id { get; set; }

        private void Grid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ItemClicked != null)
                ItemClicked(this);
        }
    }
}
