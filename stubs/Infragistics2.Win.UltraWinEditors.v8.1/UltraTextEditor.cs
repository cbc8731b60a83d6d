// Stand-in for Infragistics' UltraTextEditor: a plain WinForms TextBox that takes the designer's BeginInit/EndInit.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraTextEditor : System.Windows.Forms.TextBox, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>Raised when the editor's value (its text) changes.</summary>
		public event EventHandler ValueChanged;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			ValueChanged?.Invoke(this, e);
		}
	}
}
