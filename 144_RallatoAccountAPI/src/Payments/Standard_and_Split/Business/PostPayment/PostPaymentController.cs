/*
 * Confirms and posts edits to a payment from the payment view. Execute asks up to two yes/no
 * questions: one when PowerPayTransactionId is nonzero and ChangesOccurredPowerPay reports
 * changes, and one when ChangesOccurredInDorroRix reports changes. Answering No to either sets
 * cancel. Only when neither was declined does it run the use case and close the view with OK.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using Pelnero.Common.Entities;
    using PaymentImport.Entities.Daos;
    using Pelnero.Finance.Core;
    using Brivino.Pos.Core.Main;
    using System.Windows.Forms;
    using Rallato.AccountAPI.Payments.Business;


    public class PostPaymentController
    {
        private readonly IPaymentManager manager;
        private readonly IPostPaymentUseCase useCase;
        private readonly IPaymentView view;
        public PostPaymentController(IPaymentManager manager,
            IPostPaymentUseCase useCase, IPaymentView view)
        {
            this.manager = manager;
            this.useCase = useCase;
            this.view = view;
        }

        public void Execute()
        {
            bool cancel = false;
            if (manager.PowerPayTransactionId != 0 && manager.ChangesOccurredPowerPay())
            {
                if (MessageBox.Show("Changes will not be updated in PowerPay.\n Apply change in Pelnero anyway?", "Warning",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                {
                    cancel = true;
                }
            }

            // This question is asked even if the first one was already declined, so the user can
            // see both before the outcome is decided.
            if(manager.ChangesOccurredInDorroRix())
            {
                if (MessageBox.Show("Changes to this Pelnero Pay credit card payment will only be reflected in the Pelnero Ledger and not with the merchant bank.\n\nApply change in Pelnero anyway?", "Warning",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                {
                    cancel = true;
                }
            }
            
            if (!cancel)
            {
                // The view closes with OK after the use case runs; its outcome is not checked
                // here.
                useCase.Execute();
                this.view.Close(Brivino.Core.UI.BrivinoDialogResult.OK);
            }
        }
    }
}
