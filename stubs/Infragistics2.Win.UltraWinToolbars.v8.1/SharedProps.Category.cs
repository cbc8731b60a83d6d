// Stand-in for Infragistics' SharedProps: the tool's category (customizer grouping), its caption in the
// customizer, and an object the application keeps with the tool.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class SharedProps
	{
		public string Category { get; set; } = string.Empty;

		public string CustomizerCaption { get; set; } = string.Empty;

		public object Tag { get; set; }
	}
}
