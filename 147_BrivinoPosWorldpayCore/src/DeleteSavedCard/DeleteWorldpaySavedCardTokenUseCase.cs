/*
 * Removes a saved card token from the processor's vault as the Worldpay-specific
 * RemoveTokenFromMerchantVault step of the base delete-saved-card use case. It resolves header
 * data and global settings for the given dataId and sends them, with the token, as one Express
 * delete-token request through expressService. A failure from the delete call is logged and not
 * rethrown.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.Tokenize;

namespace Brivino.Pos.Worldpay.Core.DeleteSavedCard
{
    public class DeleteWorldpaySavedCardTokenUseCase : Pos.Core.DeleteSavedCard.DeleteSavedCardTokenUseCase
    {
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly IExpressService expressService;
        private readonly ITriPosHeaderData triPosHeaderData;
        readonly Brivino.Logging.ILog log = Brivino.Logging.Logging.MakeLogger(typeof(Pos.Core.DeleteSavedCard.DeleteSavedCardTokenUseCase));

        public DeleteWorldpaySavedCardTokenUseCase(IMessagePresenter messagePresenter,
            ICreditCardTokenDao creditCardTokenDao,
            IGlobalWorldpaySettingsService globalWorldpaySettingsService,
            IExpressService expressService,
            ITriPosHeaderData triPosHeaderData)
            : base(messagePresenter, creditCardTokenDao)
        {
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
            this.expressService = expressService;
            this.triPosHeaderData = triPosHeaderData;
        }

        /// <summary>
        /// Header data and global settings are loaded before the try block. A failure while loading
        /// either one therefore reaches the caller; only the delete call itself is guarded.
        /// </summary>
        protected override void RemoveTokenFromMerchantVault(IDataId dataId, string token)
        {
            var headerData = triPosHeaderData.GetHeaderData(dataId);
            var globalSettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(dataId);

            try
            {
                // The token goes out as PaymentAccountID. The application fields come from the
                // header data and the credentials from the global settings, both resolved for the
                // same dataId.
                expressService.DeleteToken(new ExpressDeleteTokenRequest
                {
                    Application = new Application
                    {
                        ApplicationID = headerData.ApplicationId,
                        ApplicationName = headerData.ApplicationName,
                        ApplicationVersion = headerData.ApplicationVersion
                    },
                    Credentials = new Credentials
                    {
                        AcceptorID = globalSettings.AcceptorId,
                        AccountToken = globalSettings.AccountToken,
                        AccountID = globalSettings.AccountId
                    },
                    PaymentAccount = new PaymentAccount
                    {
                        PaymentAccountID = token
                    }
                });
            }
            catch (System.Exception exception)
            {
                // The exception is logged and swallowed, so this method returns normally even when
                // the token was not removed from the vault.
                log.Error("Express Service Error: Unable to delete payment account.", exception);
            }
        }
    }
}
