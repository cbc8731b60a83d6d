/*
 * Contract for voiding a transaction through the terminal from a request.
 */
namespace Brivino.Pos.Moneris.Core.Void
{
    using Brivino.Pos.Entities;
    public interface ITerminalVoidService
    {
        TransactionReceiptResponse Execute(VoidRequest voidRequest);
    }
}
