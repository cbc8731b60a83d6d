// Stand-in for Infragistics' explorer bar enums: how groups show their content, the bar's layout
// and its drawing style.
namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum GroupStyle
	{
		Default,
		SmallImagesWithText,
		LargeImagesWithText,
		ControlContainer
	}

	public enum UltraExplorerBarStyle
	{
		ExplorerBar,
		Listbar,
		OutlookNavigationPane,
		Toolbox
	}

	public enum UltraExplorerBarViewStyle
	{
		Default,
		Standard,
		XP,
		Office2003,
		Office2007
	}
}
