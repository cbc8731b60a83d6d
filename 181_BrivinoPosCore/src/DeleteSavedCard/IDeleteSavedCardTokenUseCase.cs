/*
 * Declares deleting a saved card by token and token id, returning a DeleteTokenResponse.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.DeleteSavedCard
{
    public interface IDeleteSavedCardTokenUseCase
    {
        DeleteTokenResponse Execute(IDataId dataId, string token, int tokenId);
    }
}
