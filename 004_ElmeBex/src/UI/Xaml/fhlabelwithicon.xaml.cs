using System.Windows.Controls;


namespace ElmeBex.UI.Xaml
{
    /// <summary>
    /// Interaction logic for fhlabelwithicon.xaml
    /// </summary>
    public partial class FHLabelWithIcon : UserControl
    {
        public FHLabelWithIcon()
        {
            // This must run first, because it creates LabelIcon and Label, which the setters below
            // use.
            InitializeComponent();
        }

        


        #region public methods
        public void SetIcon( string inFilePath )
        {
            // load the icon from the file, set the content of the ui label to
            // it, adjust the width of the label so it wont stretch or shoprt the icon
            var iconImage = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(inFilePath));
            LabelIcon.Source = iconImage;
            // BitmapImage size is in device-independent units, not pixels, so a 32-pixel image
            // saved at 192 DPI comes out 16 units wide.
            LabelIcon.Width = iconImage.Width;
            LabelIcon.Height = iconImage.Height;


        }


        public void SetLabel( string inLabel )
        {
            Label.Content = inLabel;
        }

        public void SetFontWeight(System.Windows.FontWeight inWeight)
        {
            Label.FontWeight = inWeight;
        }

        #endregion


    }
}
