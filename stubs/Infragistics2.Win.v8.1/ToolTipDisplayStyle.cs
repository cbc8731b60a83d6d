// Stand-in for Infragistics' ToolTipDisplayStyle: how tooltips are drawn (the callers' members only).
namespace Infragistics.Win
{
	public enum ToolTipDisplayStyle
	{
		Standard = 0
	}
}
