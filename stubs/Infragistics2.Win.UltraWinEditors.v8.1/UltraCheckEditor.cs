// Stand-in for Infragistics' UltraCheckEditor (Infragistics2.Win.UltraWinEditors v8.1): a plain
// WinForms check box; only the members that the suite's code calls.
namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraCheckEditor : System.Windows.Forms.CheckBox
	{
		/// <summary>Whether an ampersand in the text marks the access key.</summary>
		public bool UseMnemonics
		{
			get { return UseMnemonic; }
			set { UseMnemonic = value; }
		}
	}
}
