// Stand-in for Infragistics' UltraGroupBox: a plain WinForms GroupBox.
using System.ComponentModel;

namespace Infragistics.Win.Misc
{
	public partial class UltraGroupBox : System.Windows.Forms.GroupBox, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
