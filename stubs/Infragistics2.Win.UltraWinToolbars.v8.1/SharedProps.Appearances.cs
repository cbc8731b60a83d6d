// Stand-in for the appearances and display style that every instance of a tool shares.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class SharedProps
	{
		public ToolDisplayStyle DisplayStyle { get; set; } = ToolDisplayStyle.Default;
	}
}
