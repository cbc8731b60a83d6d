/*
 * Deletes a saved card token once the user confirms a warning dialog. Confirmation comes first,
 * and only on YES is the token deleted through the DAO. Only if that delete reports success does
 * the subclass remove the token from the merchant vault, after which the remaining saved cards are
 * reloaded into the response. Subclasses supply the vault removal.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.DeleteSavedCard
{
    public abstract class DeleteSavedCardTokenUseCase : IDeleteSavedCardTokenUseCase
    {
        private readonly IMessagePresenter messagePresenter;
        private readonly ICreditCardTokenDao creditCardTokenDao;

        /// <summary>
        /// Runs only after the DAO delete has succeeded, and receives the token string rather than
        /// the token id.
        /// </summary>
        protected abstract void RemoveTokenFromMerchantVault(IDataId dataId, string token);

        protected DeleteSavedCardTokenUseCase(IMessagePresenter messagePresenter,
            ICreditCardTokenDao creditCardTokenDao)
        {
            this.messagePresenter = messagePresenter;
            this.creditCardTokenDao = creditCardTokenDao;
        }

        public DeleteTokenResponse Execute(IDataId dataId, string token, int tokenId)
        {
            // A declined warning or a failed delete returns this response unchanged from how it
            // was constructed.
            var deleteTokenResponse = new DeleteTokenResponse();

            // && short-circuits, so a declined dialog never reaches the DAO, and a failed delete
            // never reaches the vault.
            if (DisplayDeleteCardWarning() && creditCardTokenDao.DeleteToken(dataId, tokenId))
            {
                RemoveTokenFromMerchantVault(dataId, token);

                deleteTokenResponse.CreditCardTokens = creditCardTokenDao.LoadSavedCards(dataId);
                deleteTokenResponse.Success = true;
            }

            return deleteTokenResponse;
        }

        private bool DisplayDeleteCardWarning()
        {
            // Only an explicit YES counts as confirmation; any other dialog result cancels the
            // delete.
            return messagePresenter.DisplayWarnMessage(CreateWarningMessageDetails()) == BrivinoDialogResult.YES;
        }

        private static MessageDetails CreateWarningMessageDetails()
        {
            return new MessageDetails
            {
                ActionStep = "Click OK to continue and remove the saved card.",
                Message =
                    "You are attempting to remove a saved credit card. You will not be able to charge the card in the future if you continue.",
                Title = BrivinoProductFactory.ApplicationName
            };
        }
    }
}
