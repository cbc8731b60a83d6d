// Stand-in for Infragistics' ShowPopup: opens a popup menu tool's menu at the mouse pointer.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		public void ShowPopup(string popupMenuKey)
		{
			PopupMenuTool popup = Tools[popupMenuKey] as PopupMenuTool;
			if (popup == null)
				return;
			popup.OnBeforeToolDropdown();
			ContextMenuStrip strip = new ContextMenuStrip();
			ToolsCollection.FillItems(strip.Items, popup.Tools, true);
			strip.Show(Cursor.Position);
		}
	}
}
