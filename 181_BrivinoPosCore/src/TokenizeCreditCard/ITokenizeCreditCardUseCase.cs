/*
 * Declares tokenizing a card for an IDataId from a TokenizeTransactionRequest, returning a
 * TokenizedCardResponse.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.TokenizeCreditCard
{
    public interface ITokenizeCreditCardUseCase
    {
        TokenizedCardResponse TokenizeCard(IDataId dataId, TokenizeTransactionRequest tokenizeCardRequest);
    }
}
