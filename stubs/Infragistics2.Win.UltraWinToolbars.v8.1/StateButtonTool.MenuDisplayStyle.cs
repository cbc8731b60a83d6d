// Stand-in for Infragistics' StateButtonTool menu look: the stand-in's menu items always show a check mark.
namespace Infragistics.Win.UltraWinToolbars
{
	public enum StateButtonMenuDisplayStyle { DisplayCheckmark, DisplayToolImage }

	public partial class StateButtonTool
	{
		public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }
	}
}
