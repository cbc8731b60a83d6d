// Stand-in: a menu placed by designer code shows the entries of the manager's menu with its key.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class PopupMenuTool
	{
		internal void ShareTools(PopupMenuTool root)
		{
			Tools = root.Tools;
		}
	}
}
