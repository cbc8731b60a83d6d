using System.Windows.Controls;

namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// The network view's tree of the server and its workstations (NetworkView.xaml).
    /// </summary>
    public class CustomTreeView : TreeView
    {
    }
}
