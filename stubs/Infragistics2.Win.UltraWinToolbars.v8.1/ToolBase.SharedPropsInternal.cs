// Stand-in for the members that Infragistics' designer code of the presenter (187) sets: a tool's
// shared properties under the name the designer writes (SharedPropsInternal), a popup menu's
// display style and appearance, and the menus' side strip; kept as set.
namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolBase
	{
		public SharedProps SharedPropsInternal
		{
			get { return SharedProps; }
		}
	}

	public partial class PopupMenuSettings
	{
		public ToolDisplayStyle ToolDisplayStyle { get; set; } = ToolDisplayStyle.Default;

		public Infragistics.Win.Appearance Appearance { get; set; }
	}

	public partial class MenuSettings
	{
		public DefaultableBoolean IsSideStripVisible { get; set; }
	}
}
