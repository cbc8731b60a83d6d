/*
 * Wizard page presenter that hands the context's offsetting adjustments and family provider
 * balances to the view each time the page is shown with an archive context. It writes nothing back
 * to the context.
 */
using Pelnero.Family.Business;
using Pelnero.Family.Models;
using Pelnero.Family.Views.PatientArchive;
using Rallato.Common.MVPCore;

namespace Pelnero.Family.Presenters.PatientArchive
{
    internal class PatientArchiveOffsettingAdjustmentsPresenter : WizardPagePresenter<IPatientArchiveOffsettingAdjustmentsView>
    {
        #region Constructors

        public PatientArchiveOffsettingAdjustmentsPresenter(IPatientArchiveOffsettingAdjustmentsView view)
            : base(view)
        {

        }
        #endregion

        #region Overrides

        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            IPatientArchiveContext context = dataContext as IPatientArchiveContext;
            // Any other data context, including null, leaves the view unchanged.
            if (context != null)
            {
                InitializeView(context);
            }
            
        }

        private void InitializeView(IPatientArchiveContext context)
        {            
            // The view gets the context's collections themselves; no copies are made here.
            View.OffsettingAdjustments = context.OffsettingAdjustments;
            View.FamilyProviderBalances = context.FamilyProviderBalances;
        }

        #endregion
    }
}
