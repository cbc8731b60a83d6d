/*
 * Saves the store ID and API token from a Moneris settings model into the global Moneris settings
 * and reports the outcome as a ValidateAndSaveResponse. A model of any other type, or any
 * exception while loading or saving, comes back as ValidationFailure; only a completed save
 * returns Saved.
 */
using System;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class SaveMonerisSettingsUseCase : ISaveMerchantSettingsUseCase
    {
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(SaveMonerisSettingsUseCase));

        public SaveMonerisSettingsUseCase(IGlobalMonerisSettingsService globalMonerisSettingsService)
        {
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }

        public ValidateAndSaveResponse Execute(IMerchantSettingsModel settingsModel)
        {
            // A null model also fails this type test and is reported as a validation failure
            // without any storage access.
            if (!(settingsModel is MonerisSettingsModel))
            {
                return new ValidateAndSaveResponse { Result = SaveSettingsResult.ValidationFailure };
            }
            return new ValidateAndSaveResponse { Result = SaveSettings((MonerisSettingsModel)settingsModel)
                                                 };
        }

        private SaveSettingsResult SaveSettings(MonerisSettingsModel settingsModel)
        {
            try
            {
                var globalMonerisSettings = UpdateGlobalSettings(settingsModel);
                globalMonerisSettingsService.SaveGlobalMonerisSettings(globalMonerisSettings);
                return SaveSettingsResult.Saved;
            }
            catch (Exception ex)
            {
                log.Error($"Save moneris settings has failed with exception: {ex}");
                return SaveSettingsResult.ValidationFailure;
            }
        }


        /// <summary>
        /// Starts from the stored settings and overwrites only the store ID and API token, so the
        /// stored terminal IDs are kept as loaded and the model's pair list is not written.
        /// </summary>
        private GlobalMonerisSettings UpdateGlobalSettings(MonerisSettingsModel settingsModel)
        {
            var globalMonerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            globalMonerisSettings.StoreId = settingsModel.StoreId;
            globalMonerisSettings.ApiToken = settingsModel.ApiToken;
            return globalMonerisSettings;
        }
    }
}
