/*
 * Declares a factory that builds an IProcessSavedCardPurchaseController from a caller-supplied
 * posting use case, with no view passed.
 */
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.ProcessSavedCardPurchase;

namespace Brivino.Pos.Core.Main
{
    public interface IProcessSavedCardPurchaseControllerFactory
    {
        IProcessSavedCardPurchaseController Make(
            IPostCreditCardTransactionUseCase postTransactionUseCase);
    }
}
