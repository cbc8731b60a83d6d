/*
 * Runs a card purchase for the payment view. Execute passes the request and its
 * NamedReceiptEntityData to the purchase use case, closes the view with OK only when the result is
 * Approved, and returns the result either way.
 */
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;
using Rallato.AccountAPI.Payments.Business;
using Brivino.Core.UI;
using Brivino.Pos.Core.Main;

namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    public class ProcessCreditCardPaymentController : IProcessCreditCardPaymentController
    {
        private readonly IPaymentView view;
        private readonly IPurchaseUseCase purchaseUseCase;
        private readonly SaveReceiptToDocumentCenterUseCase saveReceiptToDocumentCenterUseCase;

        public static IProcessCreditCardPaymentControllerFactory Factory { get; set; }
        public ProcessCreditCardPaymentController(IPaymentView view, IPurchaseUseCase purchaseUseCase, SaveReceiptToDocumentCenterUseCase saveReceiptToDocumentCenterUseCase)
        {
            this.view = view;
            this.purchaseUseCase = purchaseUseCase;
            this.saveReceiptToDocumentCenterUseCase = saveReceiptToDocumentCenterUseCase;
        }

        public TransactionResultType Execute(TransactionRequest transactionRequest)
        {
            // Non-approved results, such as declines, leave the view open, and the caller receives
            // the returned value to act on.
            var result = purchaseUseCase.Execute(transactionRequest, transactionRequest.NamedReceiptEntityData);
            if (result == TransactionResultType.Approved)
            {
                view.Close(BrivinoDialogResult.OK);
            }

            return result;
        }
    }
}
