/*
 * Controller that passes a save request straight to the merchant credentials use case. That use
 * case saves or removes credentials depending on the registered flag.
 */
using Pelnero.Common.Entities.Worldpay;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Rallato.WorldpaySettings
{
    public class SaveWorldpayMerchantCredentialsController
    {
        private readonly IWorldpayMerchantCredentialsUseCase worldpaySettingsUseCase; 
        
        public SaveWorldpayMerchantCredentialsController(IWorldpayMerchantCredentialsUseCase worldpaySettingsUseCase)
        {
            this.worldpaySettingsUseCase = worldpaySettingsUseCase;
        }
        
        /// <summary>
        /// Static factory typed to its own factory interface. This class never sets it; outside
        /// code assigns it.
        /// </summary>
        public static ISaveWorldpayMerchantCredentialsControllerFactory Factory { get; set; }
        
        public WorldpaySettingsResult Save(bool isWorldpayCredentialsRegistered, GlobalWorldpaySettings worldPaySettings, IDataId dataId)
        {
            return worldpaySettingsUseCase.Save(isWorldpayCredentialsRegistered, worldPaySettings, dataId);
        }
    }
}
