// Stand-in for Infragistics' explorer bar enums: how groups show their content, the bar's layout
// and its drawing style.
namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum GroupStyle
	{
		Default,
		SmallImagesWithText,
		LargeImagesWithText,
		ControlContainer,
		Light
	}

	public enum UltraExplorerBarStyle
	{
		ExplorerBar,
		Listbar,
		OutlookNavigationPane,
		Toolbox,
		VisualStudio2005Toolbox,
		Office2003Explorer
	}

	public enum UltraExplorerBarViewStyle
	{
		Default,
		Standard,
		XP,
		Office2003,
		Office2007,
		VisualStudio2005,
		OutlookExplorer
	}
}
