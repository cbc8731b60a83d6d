// Stand-in for Infragistics' UltraComboEditor as a drop-down list (WinForms ComboBox); ValueChanged
// is raised when the chosen entry changes.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraComboEditor : ComboBox, ISupportInitialize
	{
		public UltraComboEditor()
		{
			base.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public event EventHandler ValueChanged;

		public bool SyncWithCurrencyManager { get; set; }

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			ValueChanged?.Invoke(this, e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
