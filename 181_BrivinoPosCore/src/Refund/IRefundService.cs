/*
 * Declares one call that turns a RefundRequest into a TransactionReceiptResponse.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Refund
{
    public interface IRefundService
    {
        TransactionReceiptResponse Execute(RefundRequest refundRequest);
    }
}
