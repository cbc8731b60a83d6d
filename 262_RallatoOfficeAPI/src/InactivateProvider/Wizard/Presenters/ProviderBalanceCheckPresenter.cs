using System;
using System.Linq;
using Rallato.Common.MVPCore;
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.InactivateProvider.Wizard.Views;

namespace Rallato.Office.API.InactivateProvider.Wizard.Presenters
{
    /// <summary>
    /// The balance check wizard page presenter.
    /// </summary>
    public class ProviderBalanceCheckPresenter : WizardPagePresenter<IWizardPageView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderBalanceCheckPresenter"/> class.
        /// </summary>
        /// <param name="view">The wizard page view.</param>
        public ProviderBalanceCheckPresenter(IWizardPageView view)
            : base(view)
        {
        }

        /// <summary>
        /// Gets the inactivate provider context.
        /// </summary>
        protected virtual IInactivateProviderContext Context { get; set; }

        /// <summary>
        /// Gets or sets the view model for the balance check view.
        /// </summary>
        protected virtual InactivateProviderViewModel ViewModel { get; set; }

        /// <summary>
        /// Method called when navigating this wizard page.
        /// </summary>
        /// <param name="dataContext">The inactivate provider context.</param>
        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            // No null check here, unlike other pages: a non-context data context throws on the
            // lines below.
            Context = dataContext as IInactivateProviderContext;
            ViewModel = new InactivateProviderViewModel(Context);
            View.DataContext = ViewModel;

            ViewModel.ShouldTransferBalances = Context.ShouldTransferBalances;
            // Counts patients, not transactions: three transactions for two patients gives 2.
            ViewModel.NumberOfPatientsWithBalances = Context.Transactions.Select(t => t.PatientId).Distinct().Count();
        }

        /// <summary>
        /// Method called when navigating from this wizard page.
        /// </summary>
        /// <param name="dataContext">The navigated from context.</param>
        public override void OnNavigatedFrom(object dataContext)
        {
            base.OnNavigatedFrom(dataContext);

            if (Context != null)
            {
                // Written back on leaving so later pages and the inactivator see the user's
                // choice.
                Context.ShouldTransferBalances = ViewModel.ShouldTransferBalances;
            }
        }
    }
}
