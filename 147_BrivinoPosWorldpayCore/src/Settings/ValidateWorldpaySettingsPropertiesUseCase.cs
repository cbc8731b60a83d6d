/*
 * Checks that the stored global Worldpay settings have a non-blank Name, AccountId, AcceptorId and
 * AccountToken.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class ValidateWorldpaySettingsPropertiesUseCase : IValidateSettingsPropertiesUseCase
    {
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;

        public ValidateWorldpaySettingsPropertiesUseCase(IGlobalWorldpaySettingsService globalWorldpaySettingsService)
        {
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
        }

        /// <summary>
        /// Checks presence only, not format. Settings that fail to load come back as defaults,
        /// which lack an AccountId and so fail this check.
        /// </summary>
        public bool ValidateSettings(IDataId dataId)
        {
            var globalWorldpaySettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(dataId);
            return !string.IsNullOrWhiteSpace(globalWorldpaySettings.Name)
                && !string.IsNullOrWhiteSpace(globalWorldpaySettings.AccountId)
                && !string.IsNullOrWhiteSpace(globalWorldpaySettings.AcceptorId)
                && !string.IsNullOrWhiteSpace(globalWorldpaySettings.AccountToken);
        }
    }
}
