/*
 * Saves merchant settings entered for Worldpay. Execute accepts only a WorldpaySettingsModel, and
 * any other model returns NotSaved. Saving reads the current global settings, overwrites the four
 * account fields and hands the result to the service, which encrypts the token before storing it.
 */
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class SaveWorldpayMerchantSettingsUseCase : ISaveMerchantSettingsUseCase
    {
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(SaveWorldpayMerchantSettingsUseCase));

        public SaveWorldpayMerchantSettingsUseCase( IGlobalWorldpaySettingsService globalWorldpaySettingsService)
        {
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
        }

        public ValidateAndSaveResponse Execute(IMerchantSettingsModel settingsModel)
        {
            if (settingsModel is WorldpaySettingsModel)
            {
                return SaveSettings((WorldpaySettingsModel) settingsModel);
            }
            return new ValidateAndSaveResponse { Result = SaveSettingsResult.NotSaved };
        }

        /// <summary>
        /// Any exception from reading or writing the settings is logged and reported as NotSaved.
        /// DataId is set on the response only when saving succeeds.
        /// </summary>
        private ValidateAndSaveResponse SaveSettings(WorldpaySettingsModel settingsModel)
        {
            try
            {
                SaveGlobalSettings(settingsModel);
                return new ValidateAndSaveResponse { Result = SaveSettingsResult.Saved, DataId = settingsModel.DataId }; 
            }
            catch (System.Exception e)
            {
                log.Error($"Save Worldpay settings has failed with exception: {e}");
                return new ValidateAndSaveResponse { Result = SaveSettingsResult.NotSaved };
            }
        }

        private void SaveGlobalSettings(WorldpaySettingsModel settingsModel)
        {
            globalWorldpaySettingsService.SaveGlobalWorldpaySettings(settingsModel.DataId,UpdateGlobalSettings(settingsModel));
        }

        /// <summary>
        /// Reading the current settings first keeps stored values the model does not carry, such as
        /// TerminalId and LaneIdCurrentValue, instead of resetting them to defaults. The token
        /// assigned here is the plain text taken from the model.
        /// </summary>
        private GlobalWorldpaySettings UpdateGlobalSettings(WorldpaySettingsModel settingsModel)
        {
            var globalSettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(settingsModel.DataId);
            globalSettings.Name = settingsModel.Name;
            globalSettings.AccountId = settingsModel.AccountId;
            globalSettings.AcceptorId = settingsModel.AcceptorId;
            globalSettings.AccountToken = settingsModel.AccountToken;
            return globalSettings;
        }
    }
}
