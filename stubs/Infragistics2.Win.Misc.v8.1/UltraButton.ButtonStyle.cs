// Stand-in for Infragistics' UltraButton.ButtonStyle: the look of the button's border, kept as set
// (the plain WinForms button draws its own).
namespace Infragistics.Win.Misc
{
	public partial class UltraButton
	{
		public Infragistics.Win.UIElementButtonStyle ButtonStyle { get; set; } = Infragistics.Win.UIElementButtonStyle.Default;
	}
}
