// Stand-in for Infragistics' per-placement size settings of a tool (Spring, Width).
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class InstanceProps
	{
		public DefaultableBoolean Spring { get; set; }

		public int Width { get; set; }
	}
}
