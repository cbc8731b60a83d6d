/*
 * Posts a payment by running the base template with the manager's plain WritePayments. The bool
 * result of PostPayment is dropped, so failure reaches the user only through the base class's
 * error dialog.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using Pelnero.Finance.Core;
    using PORep.Finance;
    using System.Windows.Forms;
    using Rallato.AccountAPI.Payments.Business;

    /// <summary>
    ///     Posts a payment to Pelnero ORM.
    /// </summary>
    public class PostPaymentUseCase : BasePostPaymentUseCase, IPostPaymentUseCase
    {
        public PostPaymentUseCase(IPaymentManager manager) : base(manager) { }

        public void Execute()
        {
            this.PostPayment();
        }

        protected override bool WritePayments()
        {
            return Manager.WritePayments();
        }
    }
}
