using Rallato.AccountAPI.Settings.Models;
using Rallato.AccountAPI.Settings.Presenters;
using Rallato.AccountAPI.Settings.Views;
using Rallato.Common.MVPCore;
using Rallato.Common.Repository;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.InactivateProvider.Wizard.Views;
using System.Linq;

namespace Rallato.Office.API.InactivateProvider.Wizard.Presenters
{
    /// <summary>
    /// The inactivate provider wizard presenter.
    /// </summary>
    public class InactivateProviderWizardPresenter : Presenter<IInactivateProviderWizardView>
    {
        private readonly IProviderInactivator _inactivator;

        /// <summary>
        /// Initializes a new instance of the <see cref="InactivateProviderWizardPresenter" /> class.
        /// </summary>
        /// <param name="view">The view that is being presented.</param>
        /// <param name="inactivator">The inactivator object to be used by the view.</param>
        /// <param name="unitOfWork">The <see cref="IUnitOfWork"/> used to perform the wizard.</param>
        public InactivateProviderWizardPresenter(IInactivateProviderWizardView view, IProviderInactivator inactivator, IInactivateProviderUnitOfWork unitOfWork) : base(view)
        {
            // Pages are added in this order; whether each shows is decided per step in
            // OnViewShowStepRequest.
            view.ShowStepRequest += OnViewShowStepRequest;

            // setup wizard pages
            NestedPresenters.Add(new ProviderBalanceCheckPresenter(View.ProviderBalanceCheckView));
            NestedPresenters.Add(new AllocateBalancesPresenter(View.AllocateBalancesView, unitOfWork));
            NestedPresenters.Add(new SummaryWarningPresenter(View.SummaryWarningView));
            NestedPresenters.Add(new CommitPresenter(View.CommitView));
            NestedPresenters.Add(new ReplaceProviderPresenter(View.ReplaceView));
            NestedPresenters.Add(new ReplacePracticeContactsPresenter(View.ReplacePracticeContactsView));
            NestedPresenters.Add(new SummaryInactivatePresenter(View.SummaryInactivateView));

            _inactivator = inactivator;
        }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();
            SetupView();
        }

        protected virtual void SetupView()
        {
            // The header shows the provider to inactivate, formatted by its "IDFML" format.
            View.Header = _inactivator.GetInactivationContext().Provider.ToString("IDFML");
        }

        /// <summary>
        /// Determines whether to show a wizard page or not based upon the <see cref="Wizard.Views.InactivateProviderStep"/>.
        /// </summary>
        /// <param name="sender">(<see cref="IInactivateProviderWizardView"/>) The view sending the request.</param>
        /// <param name="args">Arguments specifying the <see cref="Wizard.Views.InactivateProviderStep"/> being navigated to, and whether to show the wizard page or not.</param>
        protected void OnViewShowStepRequest(object sender, ViewActionRequestEventArgs<Views.InactivateProviderStep> args)
        {
            switch (args.Parameter)
            {
                case Views.InactivateProviderStep.ProviderBalanceCheck:
                case Views.InactivateProviderStep.AllocateBalances:
                    // The balance check and allocation pages appear only when the provider has
                    // transactions to move.
                    args.CanProceed = ShouldShowBalanceCheckPage();
                    break;
                case Views.InactivateProviderStep.SummaryWarning:
                    args.CanProceed = ShouldShowSummaryWarningPage();
                    break;
                case Views.InactivateProviderStep.Replace:
                case Views.InactivateProviderStep.SummaryInactivate:
                case Views.InactivateProviderStep.Commit:
                    // These pages always show.
                    args.CanProceed = true;
                    break;
                case Views.InactivateProviderStep.ReplacePracticeContacts:
                    args.CanProceed = ShouldShowReplacePracticeContactPage();
                    break;
                default:
                    // An unknown step is hidden.
                    args.CanProceed = false;
                    break;
            }
        }

        public override bool CanFinish()
        {
            Models.Provider toInactivate = _inactivator.GetInactivationContext().Provider;

            bool hasWarning = _inactivator.GetInactivationContext().ProviderStatus.HasWarning();

            InactivateProviderViewModel viewModel = View.SummaryInactivateView.DataContext as InactivateProviderViewModel;
            // The confirmation runs only while a run can still be cancelled, has not hit its hard
            // timeout, and the status carries no warning.
            if (!hasWarning && viewModel != null && !viewModel.IsTimeoutState && viewModel.CanCancel)
            {
                // The run is paused while the user answers and resumed if they decline, which
                // keeps the wizard open.
                _inactivator.PauseInactivation();

                if (View.ShowConfirmationMessage(toInactivate.Id))
                {
                    _inactivator.CancelInactivation();
                }
                else
                {
                    _inactivator.ResumeInactivation();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determine if the <see cref="SummaryWarningView"/> should be shown based upon the <see cref="IInactivateProviderContext"/> (<see cref="_inactivator"/> InactivationContext).
        /// </summary>
        /// <returns>True if the <see cref="SummaryWarningView"/> should be shown; otherwise returns false.</returns>
        protected virtual bool ShouldShowSummaryWarningPage()
        {
            return _inactivator.GetInactivationContext().ProviderStatus.HasWarning();
        }

        /// <summary>
        /// Determine if the <see cref="BalanceCheckView"/> should be shown based upon the <see cref="IInactivateProviderContext"/> (<see cref="_inactivator"/> InactivationContext).
        /// </summary>
        /// <returns>True if the <see cref="BalanceCheckView"/> should be shown; otherwise returns false.</returns>
        private bool ShouldShowBalanceCheckPage()
        {
            return _inactivator.GetInactivationContext().Transactions.Any();
        }

        /// <summary>
        /// Determine if the <see cref="ReplacePracticeContactsView"/> should be shown based upon the <see cref="IInactivateProviderContext"/> (<see cref="_inactivator"/> InactivationContext).
        /// </summary>
        /// <returns>True if the <see cref="ReplacePracticeContactsView"/> should be shown; otherwise returns false.</returns>
        protected virtual bool ShouldShowReplacePracticeContactPage()
        {
            var context = _inactivator.GetInactivationContext();
            return context.IsProviderTheAdministrativeContact || context.IsProviderTheHipaaOfficer;
        }
    }
}
