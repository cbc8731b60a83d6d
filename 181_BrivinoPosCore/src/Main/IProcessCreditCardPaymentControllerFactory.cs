/*
 * Declares a factory that builds an IProcessCreditCardPaymentController from a ledger-posting use
 * case and an IPaymentView, both supplied by the caller on each Make call.
 */
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Core.ReceiptDetail;

namespace Brivino.Pos.Core.Main
{
    public interface IProcessCreditCardPaymentControllerFactory
    {
        IProcessCreditCardPaymentController Make(IPostCreditCardTransactionUseCase postToLedgerUseCase,
            IPaymentView paymentView
        );
    }
}
