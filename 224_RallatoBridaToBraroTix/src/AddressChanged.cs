using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>
	/// Asks what to do with the address an account request brings when it differs from the practice's:
	/// overwrite the guarantor's address, add it as the patient's own new address, or leave both as they are.
	/// </summary>
	public class AddressChanged : Form
	{
		public enum AddressChoice
		{
			None,
			OverwriteGuarantor,
			AddAsNew
		}

		private readonly RadioButton m_rbOverwrite = new RadioButton();
		private readonly RadioButton m_rbAddNew = new RadioButton();
		private readonly RadioButton m_rbNone = new RadioButton();

		public AddressChanged()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(330, 140);
			m_rbOverwrite.SetBounds(12, 12, 306, 22);
			m_rbOverwrite.Text = "Overwrite the guarantor's address";
			m_rbOverwrite.Checked = true;
			m_rbAddNew.SetBounds(12, 38, 306, 22);
			m_rbAddNew.Text = "Add as a new address for this patient";
			m_rbNone.SetBounds(12, 64, 306, 22);
			m_rbNone.Text = "Do not change the address";
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			ok.SetBounds(243, 104, 75, 25);
			Controls.AddRange(new Control[] { m_rbOverwrite, m_rbAddNew, m_rbNone, ok });
			AcceptButton = ok;
		}

		/// <summary>The choice made; None when the dialog was closed without OK.</summary>
		public AddressChoice SelectedChoice
		{
			get
			{
				if (DialogResult != DialogResult.OK || m_rbNone.Checked)
					return AddressChoice.None;
				return m_rbOverwrite.Checked ? AddressChoice.OverwriteGuarantor : AddressChoice.AddAsNew;
			}
		}
	}
}
