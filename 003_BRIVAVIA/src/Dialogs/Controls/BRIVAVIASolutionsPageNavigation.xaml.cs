/*
 * Provides a pager bar for a list of solutions: it shows the page and solution counts and raises
 * events when the user asks to move. The control never changes its own page index. The host
 * handles Navigate or SetPageIndex and must then call SetData again to refresh the labels and
 * button states.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRIVAVIA.Dialogs.Controls
{
  /// <summary>
  /// Logique d'interaction pour BRIVAVIASolutionsPageNavigation.xaml
  /// </summary>
  public partial class BRIVAVIASolutionsPageNavigation : UserControl
  {
    public BRIVAVIASolutionsPageNavigation()
    {
      InitializeComponent();
    }

    int mCurrentPageIndex = 0;
    int mNbrPages;

    /// <summary>
    /// Takes a zero-based page index. With 3 pages and index 0, the label reads "Page 1 / 3", First
    /// and Prev are disabled, and Next and Last are enabled. With 0 pages, Next and Last stay
    /// disabled because 0 &lt; -1 is false. Only counts above 1 get the plural, so 0 shows "0
    /// Solution".
    /// </summary>
    public void SetData(int inNbrPages, int inCurrentPageIndex, int inNbrSolutions)
    {
      mNbrPages = inNbrPages;
      mCurrentPageIndex = inCurrentPageIndex;

      LabelNbrPagesSolutions.Content = string.Format("Page {0} / {1}", mCurrentPageIndex + 1, mNbrPages);

      ButtonPrevSolutionPage.IsEnabled = mCurrentPageIndex > 0;
      ButtonFirstPage.IsEnabled = mCurrentPageIndex > 0;
      ButtonNextSolutionPage.IsEnabled = mCurrentPageIndex < mNbrPages - 1;
      ButtonLastSolutionPage.IsEnabled = mCurrentPageIndex < mNbrPages - 1;

      LabelNbrSolutions.Content = string.Format("{0} Solution{1}", inNbrSolutions, inNbrSolutions > 1 ? "s" : "");
    }

    /// <summary>
    /// Relative move: the buttons send +1 or -1, and the handler applies the step.
    /// </summary>
    public delegate void NavigateEvent(int sens);
    public event NavigateEvent Navigate;

    /// <summary>
    /// Absolute move: sends 0 for the first page or the last index from SetData.
    /// </summary>
    public delegate void SetPageIndexEvent(int index);
    public event SetPageIndexEvent SetPageIndex;

    private void ButtonLastSolutionPage_Click(object sender, RoutedEventArgs e)
    {
      if (SetPageIndex != null)
        SetPageIndex(mNbrPages - 1);
    }

    private void ButtonNextSolutionPage_Click(object sender, RoutedEventArgs e)
    {
      if (Navigate != null)
        Navigate(+1);
    }

    private void ButtonPrevSolutionPage_Click(object sender, RoutedEventArgs e)
    {
      if (Navigate != null)
        Navigate(-1);
    }

    private void ButtonFirstPage_Click(object sender, RoutedEventArgs e)
    {
      if (SetPageIndex != null)
        SetPageIndex(0);
    }
  }
}
