// Stand-in for Infragistics' SharedProps.ShowInCustomizer: whether the customizer lists the tool.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class SharedProps
	{
		public bool ShowInCustomizer { get; set; } = true;
	}
}
