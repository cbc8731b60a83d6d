// Stand-in for the containers that Infragistics' designer puts on a form beside its dock manager
// (docking areas, dockable windows, unpinned tab areas, the auto-hide flyout). The stand-in manager
// builds its own panels for the areas, so these hold the designer's controls until the manager
// takes them and show nothing themselves.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public class DockAreaContainerBase : Panel
	{
		public DockAreaContainerBase()
		{
			Size = System.Drawing.Size.Empty;
			Visible = false;   // also when the designer leaves it at its default visibility
		}

		public UltraDockManager Owner { get; set; }

		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(false);
		}
	}

	public class WindowDockingArea : DockAreaContainerBase { }

	public class DockableWindow : DockAreaContainerBase { }

	public class UnpinnedTabArea : DockAreaContainerBase { }

	public class AutoHideControl : DockAreaContainerBase { }
}
