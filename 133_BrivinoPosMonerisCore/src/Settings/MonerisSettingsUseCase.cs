/*
 * Loads the global Moneris settings and copies the store ID, the API token and the serial number
 * and ECR ID pairs from its terminal IDs into a new MonerisSettingsModel. It then passes that
 * model to the presenter together with the invoker.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class MonerisSettingsUseCase : IMerchantSettingsUseCase
    {
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;

        public MonerisSettingsUseCase(IGlobalMonerisSettingsService globalMonerisSettingsService)
        {
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }

        /// <summary>
        /// The data ID argument is ignored; the settings come only from the global Moneris
        /// settings.
        /// </summary>
        public void Execute(IDataId dataId_not_used, IInvoker invoker, IMerchantSettingsPresenter merchantSettingsPresenter)
        {
            var globalSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            var settingsModel = new MonerisSettingsModel
            {
                StoreId = globalSettings.StoreId,
                ApiToken = globalSettings.ApiToken,
                EcrIdAndSerialNumberPairs = globalSettings.TerminalIds.GetSerialNumberAndEcrIdPairs()
            };
            merchantSettingsPresenter.Present(invoker, settingsModel);
        }
    }
}
