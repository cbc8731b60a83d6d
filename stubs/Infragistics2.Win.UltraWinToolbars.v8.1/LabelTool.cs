// Stand-in for Infragistics' LabelTool: the tool's caption as a label on a toolbar.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key)
		{
		}

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			var item = new ToolStripLabel();
			ApplyLook(item, inMenu);
			item.DisplayStyle = ToolStripItemDisplayStyle.Text;
			return item;
		}
	}
}
