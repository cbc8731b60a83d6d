/*
 * Stores confirmed device settings in two places: the serial number and ECR ID pair goes into the
 * global settings, and the COM port into the local settings. Each store is read, changed and saved
 * back, global first.
 */
using Brivino.Pos.Moneris.Core.Settings;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings
{
    public class SaveDeviceSettingsUseCase
    {
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;
        private readonly ILocalMonerisSettingsService localMonerisSettingsService;

        public SaveDeviceSettingsUseCase(IGlobalMonerisSettingsService globalMonerisSettingsService, ILocalMonerisSettingsService localMonerisSettingsService)
        {
            this.globalMonerisSettingsService = globalMonerisSettingsService;
            this.localMonerisSettingsService = localMonerisSettingsService;
        }

        public void Excute(string comPort, string ecrId, string serialNumber)
        {
            SaveGlobalSettings(ecrId, serialNumber);

            SaveTerminalSettings(comPort);
        }

        private void SaveGlobalSettings(string ecrId, string serialNumber)
        {
            var monerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();

            // Records the pair under this serial number; validation beforehand returns EcrIdError
            // for an ECR ID held by another serial number, so that case does not reach the
            // handlers that save.
            monerisSettings.TerminalIds.Set(serialNumber, ecrId);

            globalMonerisSettingsService.SaveGlobalMonerisSettings(monerisSettings);
        }

        private void SaveTerminalSettings(string comPort)
        {
            var localMonerisSettings = localMonerisSettingsService.GetLocalMonerisSettings();
            localMonerisSettings.ComPort = comPort;
            localMonerisSettingsService.SaveLocalMonerisSettings(localMonerisSettings);
        }
    }
}
