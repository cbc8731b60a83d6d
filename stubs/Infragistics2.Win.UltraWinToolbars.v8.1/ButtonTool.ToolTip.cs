// Stand-in for Infragistics' ButtonTool tooltip: the text shown for the button, from its shared props.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class ButtonTool
	{
		public string ToolTipTextResolved
		{
			get { return SharedProps.ToolTipText; }
		}
	}
}
