// Stand-in for Infragistics' UltraGroupBox (continued): whether the box draws with the OS theme.
namespace Infragistics.Win.Misc
{
	public partial class UltraGroupBox
	{
		public bool SupportThemes { get; set; } = true;
	}
}
