/*
 * Connects the view model to the settings use case's save. Save_Command gets an instance through
 * the static Factory, and SaveSettings returns the use case's result, which is false when the DAO
 * throws.
 */
namespace Rallato.PaymentImport.ImportSettings
{
    using Brivino.Core;
    using Rallato.PaymentImport.Entities;

    public class SaveOnlinePaymentSettingsController
    {
        private readonly IOnlinePaymentSettingsUseCase onlinePaymentSettingsUseCase;
        public static IFactory<SaveOnlinePaymentSettingsController> Factory { get; set; }

        public SaveOnlinePaymentSettingsController(IOnlinePaymentSettingsUseCase onlinePaymentSettingsUseCase)
        {
            this.onlinePaymentSettingsUseCase = onlinePaymentSettingsUseCase;
        }

        public bool SaveSettings(GeneralSettings generalSettings)
        {
            return onlinePaymentSettingsUseCase.SaveSettings(generalSettings);
        }
    }
}
