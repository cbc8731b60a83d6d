/*
 * Exposes saved-card deletion through one method that passes the data id, token and token id
 * straight to the injected delete use case and returns its response. A settable static factory is
 * available for creating controllers.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.DeleteSavedCard;
using Brivino.Pos.Entities;
using Brivino.Core;

namespace Brivino.Pos.Core.DeleteSavedCard
{
    public class DeleteSavedCardController
    {
        public static IFactory<DeleteSavedCardController> Factory { get; set; }
        private readonly IDeleteSavedCardTokenUseCase deleteSavedCardTokenUseCase;

        public DeleteSavedCardController(IDeleteSavedCardTokenUseCase deleteSavedCardTokenUseCase)
        {
            this.deleteSavedCardTokenUseCase = deleteSavedCardTokenUseCase;
        }

        public DeleteTokenResponse Execute(IDataId dataId, string token, int tokenId)
        {
            return deleteSavedCardTokenUseCase.Execute(dataId, token, tokenId);
        }
    }
}
