/*
 * Contract for completing a pre-authorization by order id and transaction number.
 */
namespace Brivino.Pos.Moneris.Core.PreAuthCompletioin
{
    public interface IPreAuthCompletionUseCase
    {
        bool Execute(string orderId, string transactionNumber);
    }
}
