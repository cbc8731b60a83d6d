/*
 * Runs card tokenization as a template. It first creates a consent form from the guarantor name
 * and the card's last four digits. It then calls the subclass's TokenizeCreditCard, stamps the
 * consent ID and guarantor ID on a successful response, and saves it through the token DAO. A zero
 * consent form ID stops the flow before tokenizing and returns an unsuccessful response without
 * showing any message. A failed tokenization shows the subclass's vault error message and returns
 * a fresh unsuccessful response rather than the subclass's own.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.TokenizeCreditCard
{
    public abstract class TokenizeCreditCardUseCase : ITokenizeCreditCardUseCase
    {
        private readonly IMessagePresenter messagePresenter;
        private readonly ICreditCardTokenDao creditCardTokenDao;
        private readonly IConsentFormService consentFormService;

        protected TokenizeCreditCardUseCase(IMessagePresenter messagePresenter, ICreditCardTokenDao creditCardTokenDao, IConsentFormService consentFormService)
        {
            this.messagePresenter = messagePresenter;
            this.creditCardTokenDao = creditCardTokenDao;
            this.consentFormService = consentFormService;
        }

        protected abstract TokenizedCardResponse TokenizeCreditCard(IDataId dataId, TokenizeTransactionRequest tokenizeCardRequest);

        public TokenizedCardResponse TokenizeCard(IDataId dataId, TokenizeTransactionRequest tokenizeCardRequest)
        {
            var consentFormId = consentFormService.NewConsentForm(tokenizeCardRequest.PatientData.GuarantorName, tokenizeCardRequest.LastFour);

            if (consentFormId != 0)
            {
                var tokenizedCardResponse = TokenizeCreditCard(dataId, tokenizeCardRequest);

                if (!tokenizedCardResponse.IsSuccessful)
                {
                    DisplayErrorMessage();
                    return new TokenizedCardResponse { IsSuccessful = false };
                }

                tokenizedCardResponse.ConsentId = consentFormId;

                // A failed save only shows an error message. The response is still returned with
                // the success flag that tokenization set.
                SaveCreditCardTokenToDb(tokenizedCardResponse, tokenizeCardRequest.PatientData);

                return tokenizedCardResponse;
            }

            // Zero is treated as the consent form not having been created.
            return new TokenizedCardResponse { IsSuccessful = false };
        }

        private void SaveCreditCardTokenToDb(TokenizedCardResponse tokenizedCardResponse, PatientData patientData)
        {
            tokenizedCardResponse.GuarId = patientData.GuarantorId;

            if (!creditCardTokenDao.Save(tokenizedCardResponse).IsSuccessful)
            {
                DisplayWritingToDatabaseErrorMessage();
            }
        }

        private void DisplayErrorMessage()
        {
            messagePresenter.DisplayErrorMessage(BuildVaultErrorMessageDetails());
        }

        /// <summary>
        /// Subclasses supply the message shown when tokenization reports failure.
        /// </summary>
        protected abstract MessageDetails BuildVaultErrorMessageDetails();

        private void DisplayWritingToDatabaseErrorMessage()
        {
            messagePresenter.DisplayErrorMessage(new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = "There was an error saving the card data to the database.",
                ActionStep = "Please check your system and try again."
            });
        }
    }
}
