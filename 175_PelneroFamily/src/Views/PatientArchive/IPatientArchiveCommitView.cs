/*
 * Final wizard page that switches the warnings about provider balances, deleted appointments and
 * removed additional information on or off.
 */
using Rallato.Common.MVPCore;

namespace Pelnero.Family.Views.PatientArchive
{
	public interface IPatientArchiveCommitView : IWizardPageView, IView
	{
		void SetArchivedWarningMode(bool hasBalance);

		bool ShowProviderBalanceWarning { get; set; }

		bool ShowDeleteAppointmentsWarning { get; set; }

		bool ShowDeleteAdditionalInfoWarning { get; set; }
	}
}
