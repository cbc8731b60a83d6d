// Stand-in for Infragistics' BeforeToolDropdown event: raised when a popup menu tool's menu is about to open.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	public class BeforeToolDropdownEventArgs : EventArgs
	{
		public BeforeToolDropdownEventArgs(ToolBase tool)
		{
			Tool = tool;
		}

		public ToolBase Tool { get; }
	}

	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

	public partial class UltraToolbarsManager
	{
		/// <summary>Raised before any popup menu of the manager opens.</summary>
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;

		internal void OnBeforeToolDropdown(ToolBase tool)
		{
			BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(tool));
		}
	}

	public partial class PopupMenuTool
	{
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;

		internal void OnBeforeToolDropdown()
		{
			BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(this));
			ToolbarsManager?.OnBeforeToolDropdown(this);
		}
	}
}
