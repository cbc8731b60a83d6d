// Stand-in for Infragistics' pane activation: a pane is active while its control holds the focus;
// Activate shows the pane and gives its control the focus.
namespace Infragistics.Win.UltraWinDock
{
	public abstract partial class DockablePaneBase
	{
		public bool IsActive
		{
			get { return (this as DockableControlPane)?.Control?.ContainsFocus ?? false; }
		}

		public void Activate()
		{
			Show();
			(this as DockableControlPane)?.Control?.Focus();
		}
	}
}
