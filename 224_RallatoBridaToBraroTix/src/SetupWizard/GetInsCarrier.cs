using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.PORep;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>The wizard's insurance carrier picker: insCarrier is the name picked (empty when cancelled).</summary>
	public class GetInsCarrier : Form
	{
		public string insCarrier = string.Empty;

		private readonly ListBox m_list = new ListBox();
		private readonly Button m_ok = new Button();
		private readonly Button m_cancel = new Button();

		public GetInsCarrier()
		{
			Text = "Select Insurance Carrier";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 330);
			m_list.SetBounds(12, 12, 276, 270);
			m_ok.SetBounds(132, 294, 75, 25);
			m_ok.Text = "OK";
			m_ok.DialogResult = DialogResult.OK;
			m_cancel.SetBounds(213, 294, 75, 25);
			m_cancel.Text = "Cancel";
			m_cancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { m_list, m_ok, m_cancel });
			AcceptButton = m_ok;
			CancelButton = m_cancel;
			m_list.DoubleClick += delegate { if (m_list.SelectedItem != null) { DialogResult = DialogResult.OK; } };
			try
			{
				foreach (string name in EntityCollection<InsCarrierRecord>.LoadAll().Select(c => c.CompanyName).Where(n => !string.IsNullOrEmpty(n)).Distinct().OrderBy(n => n))
					m_list.Items.Add(name);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Insurance Carriers");
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK && m_list.SelectedItem != null)
				insCarrier = (string)m_list.SelectedItem;
			base.OnFormClosed(e);
		}
	}
}
