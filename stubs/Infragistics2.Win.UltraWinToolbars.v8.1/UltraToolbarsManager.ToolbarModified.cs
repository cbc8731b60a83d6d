// Stand-in for Infragistics' ToolbarModified event, raised when a toolbar is shown or hidden.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolbarModifiedEventArgs : EventArgs
	{
		public ToolbarModifiedEventArgs(UltraToolbar toolbar)
		{
			Toolbar = toolbar;
		}

		public UltraToolbar Toolbar { get; }
	}

	public delegate void ToolbarModifiedEventHandler(object sender, ToolbarModifiedEventArgs e);

	public partial class UltraToolbarsManager
	{
		public event ToolbarModifiedEventHandler ToolbarModified;

		internal void OnToolbarModified(UltraToolbar toolbar)
		{
			ToolbarModified?.Invoke(this, new ToolbarModifiedEventArgs(toolbar));
		}
	}
}
