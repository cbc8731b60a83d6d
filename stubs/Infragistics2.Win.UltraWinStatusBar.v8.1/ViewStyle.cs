// Stand-in for Infragistics' status bar look.
namespace Infragistics.Win.UltraWinStatusBar
{
	public enum ViewStyle
	{
		Standard,
		Office2003
	}
}
