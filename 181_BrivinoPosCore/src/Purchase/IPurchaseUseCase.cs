/*
 * Declares one call that takes a TransactionRequest and a NamedReceiptBase and returns a
 * TransactionResultType.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Purchase
{
    public interface IPurchaseUseCase
    {
        TransactionResultType Execute(TransactionRequest request, NamedReceiptBase NamedReceiptEntity);
    }
}
