/*
 * Supplies the Moneris implementation of the base class's RemoveTokenFromMerchantVault hook: it
 * builds a DeleteTokenRequest and passes it to the tokenize transaction service. The request
 * combines the token with the API token and store id from the global Moneris settings and the host
 * from the merchant host settings. The message presenter and card token DAO go only to the base
 * constructor.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Core.DeleteSavedCard;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Core.TokenizeCreditCard;

namespace Brivino.Pos.Moneris.Core.DeleteSavedCard
{
    public class DeleteMonerisSavedCardTokenUseCase : DeleteSavedCardTokenUseCase
    {
        readonly IMonerisTokenizeTransactionService monerisTokenizeTransactionService;
        readonly IGlobalMonerisSettingsService globalMonerisSettingsService;
        readonly IMerchantHostSettingsDao merchantHostSettingsDao;

        public DeleteMonerisSavedCardTokenUseCase(IMessagePresenter messagePresenter, 
            IMonerisTokenizeTransactionService monerisTokenizeTransactionService, 
            IGlobalMonerisSettingsService globalMonerisSettingsService, 
            IMerchantHostSettingsDao merchantHostSettingsDao, 
            ICreditCardTokenDao creditCardTokenDao)
            : base (messagePresenter, creditCardTokenDao)
        {
            this.monerisTokenizeTransactionService = monerisTokenizeTransactionService;
            this.merchantHostSettingsDao = merchantHostSettingsDao;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }

        /// <summary>
        /// Any exception from building the request or from DeleteToken is not caught here and
        /// reaches the base class caller.
        /// </summary>
        protected override void RemoveTokenFromMerchantVault(IDataId dataId, string token)
        {
            DeleteTokenRequest deleteTokenRequest = CreateDeleteTokenRequest(token);
            monerisTokenizeTransactionService.DeleteToken(deleteTokenRequest);
        }

        /// <summary>
        /// Settings are read on every call, so a changed store id, API token or host applies to the
        /// next delete without rebuilding this object.
        /// </summary>
        private DeleteTokenRequest CreateDeleteTokenRequest(string token)
        {
            GlobalMonerisSettings globalMonerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            IMerchantHostSettings merchantHostSettings = merchantHostSettingsDao.Load();
            return new DeleteTokenRequest
            {
                Token = token,
                ApiToken = globalMonerisSettings.ApiToken,
                StoreId = globalMonerisSettings.StoreId,
                Host = merchantHostSettings.Host
            };
        }
    }
}
