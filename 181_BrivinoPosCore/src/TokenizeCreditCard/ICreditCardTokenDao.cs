/*
 * Declares saving a tokenized card response, and loading or deleting stored card tokens per
 * IDataId.
 */
using Brivino.Pos.Entities;
using Brivino.Core.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.TokenizeCreditCard
{
    public interface ICreditCardTokenDao
    {
        TokenizedCardResponse Save(TokenizedCardResponse response);
        List<CreditCardTokenData> LoadSavedCards(IDataId dataId);
        /// <summary>
        /// The token is passed here as an int, and the outcome comes back as a bool.
        /// </summary>
        bool DeleteToken(IDataId dataId, int token);
        List<CreditCardTokenData> LoadActiveCards(IDataId dataId);

    }
}
