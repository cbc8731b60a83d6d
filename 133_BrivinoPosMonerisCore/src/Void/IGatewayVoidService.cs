/*
 * Contract for voiding a transaction through the gateway from a request.
 */
namespace Brivino.Pos.Moneris.Core.Void
{
    using Brivino.Pos.Entities;
    public interface IGatewayVoidService
    {
        TransactionReceiptResponse Execute(VoidRequest request);
    }
}
