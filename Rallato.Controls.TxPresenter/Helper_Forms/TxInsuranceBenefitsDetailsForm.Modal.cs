using System.Windows.Forms;
using Rallato.POAssist;

namespace Rallato.Controls.TxPresenter.Helper_Forms
{
	/// <summary>The benefits window as the Presenter's show opens it: closed by the user or by the show moving on.</summary>
	public static partial class TxInsuranceBenefitsDetailsForm
	{
		private static Form _modal;

		public static void LaunchModal(Patient patient)
		{
			if (patient == null)
				return;
			using (Form form = TxInsuranceNoteForm.TextForm("Insurance Benefits", patient.ToString(), BenefitsText(patient)))
			{
				_modal = form;
				form.ShowDialog();
				_modal = null;
			}
		}

		/// <summary>Closes the window that LaunchModal opened, if it is open.</summary>
		public static void CloseModal()
		{
			if (_modal != null && !_modal.IsDisposed)
				_modal.Close();
		}
	}
}
