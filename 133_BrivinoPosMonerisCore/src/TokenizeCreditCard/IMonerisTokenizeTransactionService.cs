/*
 * Contract for the Moneris tokenizing service. It creates a token from a request and deletes one,
 * reporting success as a bool.
 */
namespace Brivino.Pos.Moneris.Core.TokenizeCreditCard
{
    using Brivino.Pos.Entities;

    public interface IMonerisTokenizeTransactionService
    {
        TokenizedCardResponse TokenizeCreditCard(MonerisTokenizeTransactionRequest request);

        bool DeleteToken(DeleteTokenRequest deleteTokenRequest);
    }
}
