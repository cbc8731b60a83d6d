// Stand-in for Infragistics' per-tool ToolClick event: raised on the tool that the manager's Tools
// holds under the clicked instance's key (so a handler on that tool hears every placement), before
// the manager's own ToolClick.
namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolBase
	{
		public event ToolClickEventHandler ToolClick;

		internal void OnToolClick(ToolClickEventArgs e)
		{
			ToolClick?.Invoke(this, e);
		}
	}
}
