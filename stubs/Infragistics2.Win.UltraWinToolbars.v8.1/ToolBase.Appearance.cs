// Stand-in: tool objects that designer code places on toolbars and menus (Tools.AddRange) take the
// shared props (and, for a menu, the entries) of the manager's tool with their key, as instances
// made by AddTool do; the shared small appearance's image and bold font show on the ToolStrip item.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolBase
	{
		internal void LinkToManagerTool()
		{
			ToolBase root = ToolbarsManager?.Tools.GetItem(Key);
			if (root == null || root == this || root.SharedProps == SharedProps)
				return;
			SharedProps = root.SharedProps;
			if (this is PopupMenuTool menu && root is PopupMenuTool rootMenu)
				menu.ShareTools(rootMenu);
		}

		internal void ApplyAppearance(ToolStripItem item)
		{
			Infragistics.Win.Appearance appearance = SharedProps.AppearancesSmall.Appearance;
			if (item.Image == null && appearance?.Image is Image image)
				item.Image = image;
			if (appearance?.FontData.Bold == DefaultableBoolean.True)
				item.Font = new Font(item.Font, FontStyle.Bold);
			if (CustomizedDisplayStyle == ToolDisplayStyle.Default && SharedProps.DisplayStyle == ToolDisplayStyle.ImageAndText)
				item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			item.Enabled = SharedProps.Enabled;
		}
	}
}
