// Stand-in for Infragistics' SetContextMenuUltra: a popup menu tool becomes the context menu of a control or tray icon.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		public void SetContextMenuUltra(object component, string popupMenuKey)
		{
			ContextMenuStrip strip = new ContextMenuStrip();
			strip.Opening += (sender, e) =>
			{
				// Looked up when the menu opens, since the designer adds the tools after this call.
				PopupMenuTool popup = Tools[popupMenuKey] as PopupMenuTool;
				strip.Items.Clear();
				if (popup == null)
				{
					e.Cancel = true;
					return;
				}
				popup.OnBeforeToolDropdown();
				ToolsCollection.FillItems(strip.Items, popup.Tools, true);
			};
			if (component is NotifyIcon icon)
				icon.ContextMenuStrip = strip;
			else if (component is Control control)
				control.ContextMenuStrip = strip;
		}
	}
}
