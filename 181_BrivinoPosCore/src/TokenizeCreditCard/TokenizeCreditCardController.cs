/*
 * Forwards a data ID and tokenize request to the tokenize use case and returns its
 * TokenizedCardResponse unchanged. Execute is virtual, so subclasses can replace it. The static
 * Factory holds an IFactory for this controller type.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.TokenizeCreditCard
{
    public class TokenizeCreditCardController
    {
        private readonly ITokenizeCreditCardUseCase tokenizeCreditCardUseCase;

        public static IFactory<TokenizeCreditCardController> Factory { get; set; }

        public TokenizeCreditCardController(ITokenizeCreditCardUseCase tokenizeCreditCardUseCase)
        {
            this.tokenizeCreditCardUseCase = tokenizeCreditCardUseCase;
        }

        public virtual TokenizedCardResponse Execute(IDataId dataId, TokenizeTransactionRequest tokenizeCardRequest)
        {
            return tokenizeCreditCardUseCase.TokenizeCard(dataId, tokenizeCardRequest);
        }
    }
}
