/*
 * Declares a purchase against a saved card token that returns a TransactionReceiptResponse.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ProcessSavedCardPurchase
{
    public interface ISavedCardPurchaseService
    {
        TransactionReceiptResponse ExecutePurchaseOnToken(SavedCardPurchaseRequest request);
    }
}
