using Rallato.Common.MVPCore;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.InactivateProvider.Wizard.Views;

namespace Rallato.Office.API.InactivateProvider.Wizard.Presenters
{
    /// <summary>
    /// Shows the context through a fresh view model on each visit; it writes nothing back to the
    /// context.
    /// </summary>
    internal class CommitPresenter : WizardPagePresenter<IWizardPageView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommitPresenter"/> class.
        /// </summary>
        /// <param name="view">The wizard page view.</param>
        public CommitPresenter(IWizardPageView view)
            : base(view)
        {
        }

        /// <summary>
        /// Gets the view model for this wizard page.
        /// </summary>
        protected InactivateProviderViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets the inactivate provider context for this wizard page.
        /// </summary>
        protected IInactivateProviderContext Context { get; set; }

        /// <summary>
        /// Method called when navigating this wizard page.
        /// </summary>
        /// <param name="dataContext">The inactivate provider context.</param>
        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            Context = dataContext as IInactivateProviderContext;
            SetupView();
        }

        /// <summary>
        /// Method to prepare the view before navigating to it.
        /// </summary>
        protected virtual void SetupView()
        {
            // A new view model per visit, so nothing from an earlier visit or context carries
            // over.
            ViewModel = new InactivateProviderViewModel(Context);
            View.DataContext = ViewModel;
        }
    }
}
