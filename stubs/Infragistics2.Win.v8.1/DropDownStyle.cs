// Stand-in for Infragistics' DropDownStyle: whether a drop-down takes typed text (DropDown) or only its list's entries (DropDownList).
namespace Infragistics.Win
{
	public enum DropDownStyle
	{
		DropDown,
		DropDownList
	}
}
