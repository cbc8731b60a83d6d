// Stand-in for Infragistics' toolbar event ids (those that callers switch on and off).
namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolbarEventIds
	{
		ToolClick,
		ToolValueChanged
	}
}
