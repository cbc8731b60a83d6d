/*
 * Declares one call that turns a TransactionRequest into a TransactionReceiptResponse.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Purchase
{
    public interface IPurchaseService
    {
        TransactionReceiptResponse Execute(TransactionRequest transactionRequest);
    }
}
