// Stand-in for Infragistics' UltraOptionSet: the horizontal spacing of its items and its flat look,
// which the stand-in keeps (it lays the items out in one column and draws them plainly).
namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraOptionSet
	{
		public int ItemSpacingHorizontal { get; set; }
		public Infragistics.Win.DefaultableBoolean UseFlatMode { get; set; }
	}
}
