/*
 * Code-behind for a load indicator control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace UpdateManager.Notification.Shell.Resources.Styles
{
  public partial class LoadIndicator : UserControl
  {
    public LoadIndicator()
    {
      InitializeComponent();
    }
  }
}
