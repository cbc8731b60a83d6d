// Stand-in for a popup menu tool's settings: PopupStyle tells whether it drops down as a menu or as a
// toolbar of its tools, kept as set (the drop-down is always a menu here).
namespace Infragistics.Win.UltraWinToolbars
{
	public enum PopupStyle
	{
		Menu = 0,
		Toolbar
	}

	public partial class PopupMenuSettings
	{
		public PopupStyle PopupStyle { get; set; } = PopupStyle.Menu;
	}

	public partial class PopupMenuTool
	{
		public PopupMenuSettings Settings { get; } = new PopupMenuSettings();
	}
}
