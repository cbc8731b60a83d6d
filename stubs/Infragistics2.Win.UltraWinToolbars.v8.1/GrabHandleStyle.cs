// Stand-in for Infragistics' toolbar grab handle styles.
namespace Infragistics.Win.UltraWinToolbars
{
	public enum GrabHandleStyle
	{
		Default = 0,
		Hidden = 1,
		Office2000 = 2,
		OfficeXP = 3,
		Shade3D = 4,
		None = Hidden,
		Edge = 5
	}
}
