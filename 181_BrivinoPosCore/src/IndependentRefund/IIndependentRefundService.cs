/*
 * Declares one call that maps a TransactionRequest to a TransactionReceiptResponse.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.IndependentRefund
{
    public interface IIndependentRefundService
    {
        TransactionReceiptResponse Execute(TransactionRequest transactionRequest);
    }
}
