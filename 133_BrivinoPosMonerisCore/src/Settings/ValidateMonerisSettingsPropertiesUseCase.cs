/*
 * Decides whether Moneris payment is ready to use. The global settings must hold a non-empty API
 * token and store ID, and the local settings a non-empty COM port. The data ID passed in plays no
 * part in the result.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class ValidateMonerisSettingsPropertiesUseCase : IValidateSettingsPropertiesUseCase
    {
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;
        private readonly ILocalMonerisSettingsService localMonerisSettingsService;

        public ValidateMonerisSettingsPropertiesUseCase(IGlobalMonerisSettingsService globalMonerisSettingsService, ILocalMonerisSettingsService localMonerisSettingsService)
        {
            this.globalMonerisSettingsService = globalMonerisSettingsService;
            this.localMonerisSettingsService = localMonerisSettingsService;
        }

        public bool ValidateSettings(IDataId dataId)
        {
            // The && short-circuits, so the local settings are read only when the global settings
            // pass.
            return ValidateGlobalSettingsService() && ValidateTerminalSettingsService();
        }

        private bool ValidateGlobalSettingsService()
        {
            var globalSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            return ValidateGlobalSettings(globalSettings);
        }

        private bool ValidateTerminalSettingsService()
        {
            var localMonerisSettings = localMonerisSettingsService.GetLocalMonerisSettings();
            return ValidateTerminalSettings(localMonerisSettings);
        }

        private static bool ValidateGlobalSettings(GlobalMonerisSettings globalSettings)
        {
            // Null and empty values both fail.
            return !string.IsNullOrEmpty(globalSettings.ApiToken) && !string.IsNullOrEmpty(globalSettings.StoreId);
        }

        private static bool ValidateTerminalSettings(LocalMonerisSettings localMonerisSettings)
        {
            // Only the COM port is checked locally, and any non-empty string passes.
            return !string.IsNullOrEmpty(localMonerisSettings.ComPort);
        }
    }
}
