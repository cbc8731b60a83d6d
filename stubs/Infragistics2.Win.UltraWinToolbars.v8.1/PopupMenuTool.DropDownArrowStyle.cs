// Stand-in for Infragistics' PopupMenuTool arrow style: whether the drop-down arrow is part of the button or
// a separate part (a plain drop-down here either way).
namespace Infragistics.Win.UltraWinToolbars
{
	public enum DropDownArrowStyle
	{
		Default,
		None,
		Standard,
		Segmented,
		SeparateDropDown
	}

	public partial class PopupMenuTool
	{
		public DropDownArrowStyle DropDownArrowStyle { get; set; }
	}
}
