/*
 * Wizard view for provider inactivation. It has a header, an event that requests showing a given
 * InactivateProviderStep, one page view per step, and a confirmation prompt that takes the
 * provider text and returns a bool.
 */
namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    using Rallato.Common.MVPCore;

    public interface IInactivateProviderWizardView : IView
    {
        string Header { get; set; }

        event ViewActionRequestEventHandler<InactivateProviderStep> ShowStepRequest;

        ISummaryWarningView SummaryWarningView { get; }
        IWizardPageView CommitView { get; }
        IWizardPageView ReplaceView { get; }
        IWizardPageView ProviderBalanceCheckView { get; }
        IReplacePracticeContactsView ReplacePracticeContactsView { get; }
        IWizardPageView SummaryInactivateView { get; }
        IWizardPageView AllocateBalancesView { get; }

        bool ShowConfirmationMessage(string provider);
    }
}
