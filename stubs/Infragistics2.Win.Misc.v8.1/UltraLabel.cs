// Stand-in for Infragistics' UltraLabel: a plain WinForms Label.
namespace Infragistics.Win.Misc
{
	public partial class UltraLabel : System.Windows.Forms.Label
	{
	}
}
