// Stand-in for Infragistics' UIElementButtonStyle: the look of a button's border (the callers' members only).
namespace Infragistics.Win
{
	public enum UIElementButtonStyle
	{
		Default = 0,
		WindowsVista,
		PopupSoftBorderless
	}
}
