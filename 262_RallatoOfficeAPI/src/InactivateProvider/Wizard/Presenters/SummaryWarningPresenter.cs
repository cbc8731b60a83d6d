using Rallato.Common.MVPCore;
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.Office.API.InactivateProvider.Wizard.ViewModels;
using Rallato.Office.API.InactivateProvider.Wizard.Views;

namespace Rallato.Office.API.InactivateProvider.Wizard.Presenters
{
    /// <summary>
    /// The warning wizard page presenter.
    /// </summary>
    internal class SummaryWarningPresenter : WizardPagePresenter<ISummaryWarningView>
    {
        private IInactivateProviderContext _context;

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryWarningPresenter"/> class.
        /// </summary>
        /// <param name="view">The wizard page view.</param>
        public SummaryWarningPresenter(ISummaryWarningView view)
            : base(view)
        {
        }

        /// <summary>
        /// Method called when navigating this wizard page.
        /// </summary>
        /// <param name="dataContext">The inactivate provider context.</param>
        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            _context = dataContext as IInactivateProviderContext;
            if (_context != null)
            {
                // The status supplies a format string whose {0} receives the provider id.
                View.WarningText = string.Format(_context.ProviderStatus.GetWarningString(), _context.Provider.Id);
            }
        }
    }
}
