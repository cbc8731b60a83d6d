/*
 * Declares one call that takes a TransactionRequest plus a NamedReceiptBase and yields a
 * TransactionResultType.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.IndependentRefund
{
    public interface IIndependentRefundUseCase
    {
        TransactionResultType Execute(TransactionRequest request, NamedReceiptBase namedReceiptEntity);
    }
}
