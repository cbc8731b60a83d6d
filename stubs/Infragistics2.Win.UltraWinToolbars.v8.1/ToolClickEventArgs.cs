// Stand-in for Infragistics' ToolClick event data and list tool item.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>An entry of a list tool; only its type is named by callers.</summary>
	public class ListToolItem
	{
		public string Key { get; set; }

		public string Text { get; set; }
	}

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem)
		{
			Tool = tool;
			ListToolItem = listToolItem;
		}

		public ToolBase Tool { get; }

		public ListToolItem ListToolItem { get; }
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
}
