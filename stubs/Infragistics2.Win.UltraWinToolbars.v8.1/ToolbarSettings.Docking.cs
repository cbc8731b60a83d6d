// Stand-in for the docking, grab handle and padding settings of toolbars. The toolbars here are
// ToolStrips that the user does not drag (LockToolbars), so these settings are kept, not acted on.
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class ToolbarSettings
	{
		public DefaultableBoolean AllowDockBottom { get; set; } = DefaultableBoolean.Default;
		public DefaultableBoolean AllowDockLeft { get; set; } = DefaultableBoolean.Default;
		public DefaultableBoolean AllowDockRight { get; set; } = DefaultableBoolean.Default;
		public DefaultableBoolean AllowDockTop { get; set; } = DefaultableBoolean.Default;
		public DefaultableBoolean AllowFloating { get; set; } = DefaultableBoolean.Default;
		public DefaultableBoolean AllowHiding { get; set; } = DefaultableBoolean.Default;
		public DefaultableBoolean FillEntireRow { get; set; } = DefaultableBoolean.Default;
		public GrabHandleStyle GrabHandleStyle { get; set; } = GrabHandleStyle.Default;
		public UIElementBorderStyle BorderStyleDocked { get; set; } = UIElementBorderStyle.Default;
		public Infragistics.Win.Appearance FloatingAppearance { get; set; }
		public int PaddingBottom { get; set; }
		public int PaddingLeft { get; set; }
		public int PaddingRight { get; set; }
		public int PaddingTop { get; set; }
	}
}
