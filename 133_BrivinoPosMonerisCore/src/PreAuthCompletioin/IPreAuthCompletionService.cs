/*
 * Contract for completing a pre-authorization from a request, returning a receipt response.
 */
namespace Brivino.Pos.Moneris.Core.PreAuthCompletioin
{
    using Brivino.Pos.Entities;
    public interface IPreAuthCompletionService
    {
        TransactionReceiptResponse Execute(PreAuthCompletionRequest preAuthCompletionRequest);
    }
}
