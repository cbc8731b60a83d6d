/*
 * Posts a payment through an IPaymentManager using a template method. PostPayment first calls the
 * subclass's WritePayments; if that fails it shows an error dialog and returns false. On success,
 * when the manager has a payment agreement and this payment applies to it, the agreement is
 * checked and, if its remaining balance is zero or less, the user is asked whether to clear it.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using PORep.Finance;
    using System.Windows.Forms;
    using Rallato.AccountAPI.Payments.Business;
    using Standard_and_Split;

    public abstract class BasePostPaymentUseCase
    {
        protected readonly IPaymentManager Manager;

        protected BasePostPaymentUseCase(IPaymentManager manager)
        {
            this.Manager = manager;
        }

        protected bool PostPayment()
        {
            if (!WritePayments())
            {
                MessageBox.Show("Something went wrong, this could be because the payment was edited on another workstation.  Close this dialog and refresh.  If the problem persists contact support.", "Pelnero Dental Systems",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (Manager.HasPaymentAgreement && Manager.ApplyToPaymentAgreement)
            {
                // Reloaded before the balance check so the check sees the agreement's state after
                // the write.
                Manager.PaymentAgreement.Reload();
                if (Manager.PaymentAgreement.RemainingBalance <= 0)
                {
                    if (MessageBox.Show("This payment has made the payment agreement balance $0.00. Do you want to clear the payment agreement on the account?", "Pelnero Dental Systems",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The agreement text, marked as cleared, is appended to today's note
                        // before the agreement record is deleted.
                        Manager.PaymentAgreement.AppendToTodaysNote("***CLEARED***\n" + Manager.PaymentAgreement.AgreementString, true);
                        Manager.PaymentAgreement.DbDelete();
                    }
                }
            }
            return true;
        }

        protected abstract bool WritePayments();
    }
}
