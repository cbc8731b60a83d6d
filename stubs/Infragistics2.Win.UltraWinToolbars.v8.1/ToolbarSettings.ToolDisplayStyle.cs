// Stand-in for the display style that toolbar settings give their tools, kept as set.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class ToolbarSettings
	{
		public ToolDisplayStyle ToolDisplayStyle { get; set; } = ToolDisplayStyle.Default;

	}
}
