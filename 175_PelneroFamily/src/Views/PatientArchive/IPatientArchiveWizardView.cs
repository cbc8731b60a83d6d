/*
 * Wizard shell that exposes one page view per archive step, an untyped Context object and a title.
 * It raises ShowStepRequest with a PatientArchiveStep value to request a page.
 */
using Rallato.Common.MVPCore;

namespace Pelnero.Family.Views.PatientArchive
{
	public interface IPatientArchiveWizardView : IView
	{
		event ViewActionRequestEventHandler<PatientArchiveStep> ShowStepRequest;

		IPatientArchiveCommitView CommitView { get; }

		IPatientArchiveInsuranceCheckView InsuranceCheckView { get; }

		IPatientArchiveProviderBalanceView ProviderBalanceCheckView { get; }

		IPatientArchiveOffsettingAdjustmentsView OffsetingAdjustmentsView { get; }

		IPatientArchiveAllocateBalancesSettingsView AllocateBalancesSettingsView { get; }

		object Context { get; set; }

		string Title { get; set; }
	}

	/// <summary>
	/// The values take the defaults 0 to 4, from CheckInsurance as 0 to Commit as 4, one for each
	/// page view above.
	/// </summary>
	public enum PatientArchiveStep
	{
		CheckInsurance,
		ProviderBalanceCheck,
		OffsetingAdjustments,
		AllocateBalancesSettings,
		Commit
	}
}
