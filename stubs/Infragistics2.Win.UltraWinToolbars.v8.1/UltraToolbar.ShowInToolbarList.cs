// Stand-in for Infragistics' UltraToolbar: whether the toolbar is offered in the customize dialog's list.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbar
	{
		public bool ShowInToolbarList { get; set; } = true;
	}
}
