// Stand-in for Infragistics' UltraToolbarsManager: whether it draws like Office 2007 (no look of its own here).
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		public bool Office2007UICompatibility { get; set; }
	}
}
