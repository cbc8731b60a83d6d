// Stand-in for the enumerations of Infragistics' toolbars library.
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>How a tool shows its image and caption.</summary>
	public enum ToolDisplayStyle
	{
		Default = 0,
		DefaultForToolType = 1,
		ImageOnlyOnToolbars = 2,
		TextOnlyAlways = 3,
		TextOnlyInMenus = 4,
		ImageAndText = 5
	}

	/// <summary>How a popup menu opens.</summary>
	public enum MenuAnimationStyle
	{
		None = 0,
		Random = 1,
		Unfold = 2,
		Slide = 3,
		Fade = 4
	}

	/// <summary>Where a toolbar sits: one of the container's four sides, or in its own window.</summary>
	public enum DockedPosition
	{
		Top = 0,
		Bottom = 1,
		Left = 2,
		Right = 3,
		Floating = 4
	}

	/// <summary>The look of toolbars and menus; Office2003 draws with the professional colour table.</summary>
	public enum ToolbarStyle
	{
		Default = 0,
		Office2000 = 1,
		OfficeXP = 2,
		Office2003 = 3
	}

	/// <summary>The side of its tool that a dropdown opens on.</summary>
	public enum DropDownLocation
	{
		Below = 0,
		Above = 1,
		Left = 2,
		Right = 3
	}
}
