/*
 * Declares one call that turns a VoidRequest into a TransactionReceiptResponse.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Void
{
    public interface IVoidService
    {
        TransactionReceiptResponse Execute(VoidRequest request);
    }
}
