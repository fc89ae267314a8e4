/*
 * Turns clicks on its two buttons into the FitToContent and SetView events for a renderer to
 * handle; the control changes no view itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace ElmeBex.UI.Xaml
{
    /// <summary>
    /// Navigation menu of FH2DRenderer: one button per event.
    /// </summary>
    public partial class FHRendererNavigationControl : UserControl
    {
        public delegate void NavigationEventHandler();
        public event NavigationEventHandler FitToContent;
        public event NavigationEventHandler SetView;

        public FHRendererNavigationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With no subscriber the ?. call does nothing, so a click is harmless.
        /// </summary>
        private void ButtonFitToContent_Click(object sender, RoutedEventArgs e)
        {
            FitToContent?.Invoke();
        }

        private void ButtonSetView_Click(object sender, RoutedEventArgs e)
        {
            SetView?.Invoke();
        }
    }
}
