// Stand-in for the tools of any toolbar base: a toolbar's own tools collection.
namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class UltraToolbarBase
	{
		public ToolsCollection Tools
		{
			get { return ((UltraToolbar)this).Tools; }
		}
	}
}
