// Stand-in for Infragistics' UltraDropDownButton: a plain WinForms Button; a click shows nothing
// (the popup named by PopupItemKey belongs to the toolbars manager, which the stand-in does not draw).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public enum SplitButtonDisplayStyle { Standard, DropDownButtonOnly }

	public class UltraDropDownButton : Button
	{
		public new Infragistics.Win.Appearance Appearance { get; set; }
		public string PopupItemKey { get; set; }
		public object PopupItemProvider { get; set; }
		public DefaultableBoolean RightAlignPopup { get; set; }
		public Size ImageSize { get; set; }
		public SplitButtonDisplayStyle Style { get; set; }
	}
}
