// Stand-in for Infragistics' ToolbarModified event, raised when a toolbar is shown or hidden.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolbarModifiedEventArgs : EventArgs
	{
		public ToolbarModifiedEventArgs(UltraToolbar toolbar, ToolbarChangeType changeType)
		{
			Toolbar = toolbar;
			ToolbarChangeType = changeType;
		}

		public UltraToolbar Toolbar { get; }

		/// <summary>What happened to the toolbar.</summary>
		public ToolbarChangeType ToolbarChangeType { get; }
	}

	public enum ToolbarChangeType
	{
		ToolbarVisibilityChanged,
		ToolbarPositionChanged,
		ToolbarAdded,
		ToolbarRemoved
	}

	public delegate void ToolbarModifiedEventHandler(object sender, ToolbarModifiedEventArgs e);

	public partial class UltraToolbarsManager
	{
		public event ToolbarModifiedEventHandler ToolbarModified;

		internal void OnToolbarModified(UltraToolbar toolbar)
		{
			ToolbarModified?.Invoke(this, new ToolbarModifiedEventArgs(toolbar, ToolbarChangeType.ToolbarVisibilityChanged));
		}
	}
}
