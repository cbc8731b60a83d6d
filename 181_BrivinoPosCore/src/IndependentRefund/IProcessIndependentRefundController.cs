/*
 * Declares a single Execute that maps a TransactionRequest to a TransactionResultType.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.IndependentRefund
{
    public interface IProcessIndependentRefundController
    {
        TransactionResultType Execute(TransactionRequest transactionRequest);
    }
}
