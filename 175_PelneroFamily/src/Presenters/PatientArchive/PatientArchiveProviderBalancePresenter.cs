/*
 * Wizard page presenter that shows the per-provider balances from the archive context, and the
 * patient's total balance when that total is not zero.
 */
using Pelnero.Family.Business;
using Pelnero.Family.Models;
using Pelnero.Family.Views.PatientArchive;
using Rallato.Common.MVPCore;

namespace Pelnero.Family.Presenters.PatientArchive
{
    internal class PatientArchiveProviderBalancePresenter : WizardPagePresenter<IPatientArchiveProviderBalanceView>
    {
        #region Constructors

        public PatientArchiveProviderBalancePresenter(IPatientArchiveProviderBalanceView view)
            : base(view)
        {

        }
        #endregion

        #region Overrides

        public override void OnNavigatedTo(object dataContext)
        {
            base.OnNavigatedTo(dataContext);

            IPatientArchiveContext context = dataContext as IPatientArchiveContext;
            if (context != null)
            {
                InitializeView(context);
            }
            
        }

        private void InitializeView(IPatientArchiveContext context)
        {            
            // Balances are assigned on every visit, before the total is checked.
            View.Balances = context.ProviderBalances;

            // A zero total hides both the offsetting transfer text and the total; any other value,
            // e.g. 125.50 or -40.00, is passed to TotlaBalance.
            if (context.PatientBalance == decimal.Zero)
            {
                View.IsOffsetingAdjustmentTransferTextVisible = false;
                View.IsTotalBalanceVisible = false;
            }
            else
            {
                View.TotlaBalance = context.PatientBalance;
            }
            
        }

        #endregion
    }
}
