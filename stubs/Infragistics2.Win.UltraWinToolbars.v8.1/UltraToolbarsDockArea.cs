// Stand-in for Infragistics' toolbar dock area, the control that designer code puts on each side of
// a form. The manager here shows its toolbars in its own ToolStripPanels, so a dock area keeps its
// settings and stays hidden (it would otherwise cover those panels).
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class UltraToolbarsDockArea : Control
	{
		public UltraToolbarsDockArea()
		{
			Visible = false;
		}

		public DockedPosition DockedPosition { get; set; }

		public UltraToolbarsManager ToolbarsManager { get; set; }
	}
}
