/*
 * Wizard page that wraps an allocate-balances view, with a settable flag that enables the Next
 * button.
 */
using Rallato.AccountAPI.Settings.Views;
using Rallato.Common.MVPCore;

namespace Pelnero.Family.Views.PatientArchive
{
	public interface IPatientArchiveAllocateBalancesSettingsView : IWizardPageView, IView
	{
		IAllocateBalancesView AllocateBalancesView { get; }
		bool IsNextEnabled { get; set; }
	}
}
