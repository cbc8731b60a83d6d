// Stand-in for Infragistics' ToolPropsBase, the base of a tool's shared properties: its caption and
// its small and large appearances.
namespace Infragistics.Win.UltraWinToolbars
{
	public abstract class ToolPropsBase
	{
		public abstract string Caption { get; set; }

		public AppearanceHolder AppearancesSmall { get; } = new AppearanceHolder();

		public AppearanceHolder AppearancesLarge { get; } = new AppearanceHolder();
	}

	public partial class SharedProps : ToolPropsBase
	{
	}
}
