// Stand-in for Infragistics' UltraTextEditor: a plain WinForms TextBox that takes the designer's BeginInit/EndInit.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTextEditor : System.Windows.Forms.TextBox, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
