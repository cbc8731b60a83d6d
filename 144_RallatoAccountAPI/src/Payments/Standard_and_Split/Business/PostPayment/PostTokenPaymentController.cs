/*
 * Runs a saved-card purchase through a factory-made ProcessSavedCardPurchaseController, giving it
 * the injected posting use case. The view closes with OK only when the result is Approved; any
 * other result leaves it open.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    using Brivino.Pos.Core.Ledger;
    using Brivino.Pos.Core.Main;
    using Brivino.Pos.Core.ProcessSavedCardPurchase;
    using Brivino.Pos.Entities;

    public class PostTokenPaymentController
    {
        private readonly IPostCreditCardTransactionUseCase useCase;
        private readonly IPaymentView view;

        public PostTokenPaymentController(IPostCreditCardTransactionUseCase useCase, IPaymentView view)
        {
            this.useCase = useCase;
            this.view = view;
        }

        public void Execute(ProcessTokenRequest request)
        {
            var result = ProcessSavedCardPurchaseController.Factory.Make(this.useCase).Execute(request);
            if (result == TransactionResultType.Approved)
            {
                view.Close(Brivino.Core.UI.BrivinoDialogResult.OK);
            }
        }
    }
}
