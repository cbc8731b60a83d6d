// Stand-in for Infragistics' status bar: a plain control docked at the bottom that keeps its view
// style.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	public class UltraStatusBar : Control
	{
		public UltraStatusBar()
		{
			Dock = DockStyle.Bottom;
		}

		public ViewStyle ViewStyle { get; set; }
	}
}
