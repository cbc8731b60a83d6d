/*
 * Declares and implements a controller that runs a credit card purchase by passing the request,
 * and the receipt entity it carries, to the purchase use case.
 */
using Brivino.Core;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Purchase
{
    public interface IProcessCreditCardPaymentController
    {
        TransactionResultType Execute(TransactionRequest transactionRequest);
    }
    public class ProcessCreditCardPaymentController : IProcessCreditCardPaymentController
    {
        public static IFactory<IProcessCreditCardPaymentController> Factory { get; set; }

        private readonly IPurchaseUseCase purchaseUseCase;

        public ProcessCreditCardPaymentController(IPurchaseUseCase purchaseUseCase)
        {
            this.purchaseUseCase = purchaseUseCase;
        }

        public TransactionResultType Execute(TransactionRequest transactionRequest)
        {
            // The entity comes from the request itself, so callers do not pass it separately.
            return purchaseUseCase.Execute(transactionRequest, transactionRequest.NamedReceiptEntityData);
        }
    }
}
