// Stand-in for Infragistics' SharedProps: the tool's description in the customizer, and the bounds of its width.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class SharedProps
	{
		public string CustomizerDescription { get; set; } = string.Empty;

		public int MinWidth { get; set; }

		public int MaxWidth { get; set; }
	}
}
