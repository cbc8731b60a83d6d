// Stand-in: the tools a toolbar holds of its own (no toolbar inherits another's here).
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbar
	{
		public ToolsCollection NonInheritedTools
		{
			get { return Tools; }
		}
	}
}
