// Stand-in for Infragistics' UltraButton: a plain WinForms Button.
namespace Infragistics.Win.Misc
{
	public partial class UltraButton : System.Windows.Forms.Button
	{
	}
}
