// Stand-in for Infragistics' tool event data (ToolValueChanged and the like).
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolEventArgs : EventArgs
	{
		public ToolEventArgs(ToolBase tool)
		{
			Tool = tool;
		}

		public ToolBase Tool { get; }
	}

	public delegate void ToolEventHandler(object sender, ToolEventArgs e);
}
