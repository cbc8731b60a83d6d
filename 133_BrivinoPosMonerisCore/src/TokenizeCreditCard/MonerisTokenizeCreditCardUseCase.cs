/*
 * Moneris version of the credit card tokenize use case. The base class receives the message, token
 * storage and consent services. This class turns the generic tokenize request into a Moneris
 * request carrying the store id, API token and host, and sends it through the tokenize transaction
 * service. It also supplies Moneris wording for vault errors.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;

namespace Brivino.Pos.Moneris.Core.TokenizeCreditCard
{
    public class MonerisTokenizeCreditCardUseCase : TokenizeCreditCardUseCase
    {
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;
        private readonly IMerchantHostSettingsDao merchantHostSettingsDao;

        private readonly IMonerisTokenizeTransactionService monerisTokenizeTransactionService;

        public MonerisTokenizeCreditCardUseCase(
            IMonerisTokenizeTransactionService monerisTokenizeTransactionService,
            IMessagePresenter messagePresenter,
            IGlobalMonerisSettingsService globalMonerisSettingsService,
            IMerchantHostSettingsDao merchantHostSettingsDao,
            ICreditCardTokenDao creditCardTokenDao,
            IConsentFormService consentFormService
            )
            : base(messagePresenter, creditCardTokenDao, consentFormService)
        {
            this.monerisTokenizeTransactionService = monerisTokenizeTransactionService;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
            this.merchantHostSettingsDao = merchantHostSettingsDao;
        }

        /// <summary>
        /// The dataId argument plays no part in building the request, and the service's response is
        /// returned unchanged.
        /// </summary>
        protected override TokenizedCardResponse TokenizeCreditCard(IDataId dataId, TokenizeTransactionRequest tokenizeCardRequest)
        {
            var request = BuildTokenizeRequestObject(tokenizeCardRequest);
            var response = monerisTokenizeTransactionService.TokenizeCreditCard(request);
            return response;
        }

        private MonerisTokenizeTransactionRequest BuildTokenizeRequestObject(TokenizeTransactionRequest tokenizeTransactionRequest)
        {
            // Settings are read on every tokenize call, so a save takes effect for the next card;
            // if the stored settings fail to load, the service's fallback values are sent.
            var globalMonerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            // Host comes from a fresh load of the merchant host settings on each call.
            var tokenizeRequest = new MonerisTokenizeTransactionRequest
            {
                TokenizeRequest = tokenizeTransactionRequest,
                ApiToken = globalMonerisSettings.ApiToken,
                StoreId = globalMonerisSettings.StoreId,
                Host = merchantHostSettingsDao.Load().Host
            };
            return tokenizeRequest;
        }

        /// <summary>
        /// Title is the application name, and the action step asks the user to check the Internet
        /// connection and retry.
        /// </summary>
        protected override MessageDetails BuildVaultErrorMessageDetails()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = "There was an error saving the card to the Moneris Vault.",
                ActionStep = "Please check your Internet connection and try again."
            };
        }
    }
}
