// Stand-in for the enumerations of Infragistics' docking library.
namespace Infragistics.Win.UltraWinDock
{
	/// <summary>The side of the host a dock area is docked on, or floating in its own window.</summary>
	public enum DockedLocation
	{
		DockedTop = 0,
		DockedBottom = 1,
		DockedLeft = 2,
		DockedRight = 3,
		Floating = 4
	}

	/// <summary>How a group lays out its child panes.</summary>
	public enum ChildPaneStyle
	{
		HorizontalSplit = 0,
		VerticalSplit = 1,
		TabGroup = 2
	}

	public enum DockedState
	{
		Docked = 0,
		Floating = 1
	}
}
