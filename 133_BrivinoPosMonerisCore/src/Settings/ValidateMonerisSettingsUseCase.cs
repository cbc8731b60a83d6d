/*
 * Checks a settings model in memory without touching storage: it has to be a MonerisSettingsModel
 * with a non-empty API token and store ID.
 */
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class ValidateMonerisSettingsUseCase : IValidateMerchantSettingsUseCase
    {
        public bool AreSettingsValid(IMerchantSettingsModel settingsModel)
        {
            // A null model or a model of another type is invalid.
            if (!(settingsModel is MonerisSettingsModel))
            {
                return false;
            }
            return AreSettingsValid((MonerisSettingsModel)settingsModel);
        }

        private bool AreSettingsValid(MonerisSettingsModel settingsModel)
        {
            return !string.IsNullOrEmpty(settingsModel.ApiToken) && !string.IsNullOrEmpty(settingsModel.StoreId);
        }
    }
}
