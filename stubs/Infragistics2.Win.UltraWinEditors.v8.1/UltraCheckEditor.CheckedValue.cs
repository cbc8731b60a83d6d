// Stand-in for Infragistics' UltraCheckEditor (continued): CheckedValue is what the editor's
// value is while it is checked.
namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraCheckEditor
	{
		public object CheckedValue { get; set; } = true;
	}
}
