/*
 * Opens the connected-device screen. Execute first saves a changed store ID or API token to the
 * global settings. It then builds a model from the request plus the currently available COM ports
 * and presents it. Finally it rereads the global settings to return the serial-number and ECR ID
 * pairs. The reread after Present, rather than reuse of the earlier copy, means the returned pairs
 * reflect what is stored at that point.
 */
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;
using System.Collections.Generic;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public class ManageConnectedDeviceUseCase
    {
        private readonly IManageConnectedDevicePresenter presenter;
        private readonly IDeviceDetectionService deviceDetectionService;
        /// <summary>
        /// Shared between UpdateMonerisAccountSettings and the change check; Execute overwrites it
        /// with a fresh read after presenting.
        /// </summary>
        private GlobalMonerisSettings monerisSettings;
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;

        public ManageConnectedDeviceUseCase(IManageConnectedDevicePresenter presenter, IGlobalMonerisSettingsService globalMonerisSettingsService,IDeviceDetectionService deviceDetectionService)
        {
            this.presenter = presenter;
            this.deviceDetectionService = deviceDetectionService;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }

        public List<SerialNumberEcrIdPair> Execute(ManageConnectedDeviceRequest request)
        {
            UpdateMonerisAccountSettings(request.StoreId, request.ApiToken);

            var model = BuildManageConnectedDeviceModel(request.SerialNumber, request.ComPort, request.EcrId);

            presenter.Present(model);

            monerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();

            return monerisSettings.TerminalIds.GetSerialNumberAndEcrIdPairs();
        }

        private void UpdateMonerisAccountSettings(string storeId, string apiToken)
        {
            monerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();

            // Saves only when at least one value differs; for example, the same store ID with a
            // new token still saves, while identical values skip the write.
            if (HaveMonerisAccountSettingsHaveChanged(storeId, apiToken))
            {
                monerisSettings.StoreId = storeId;
                monerisSettings.ApiToken = apiToken;

                globalMonerisSettingsService.SaveGlobalMonerisSettings(monerisSettings);
            }
        }

        private bool HaveMonerisAccountSettingsHaveChanged(string storeId, string apiToken)
        {
            // Plain string comparison, so a stored null against an incoming empty string counts as
            // a change.
            return monerisSettings.StoreId != storeId || monerisSettings.ApiToken != apiToken;
        }

        private ManageConnectedDeviceModel BuildManageConnectedDeviceModel(string serialNumber, string comPort, string ecrId)
        {
            return new ManageConnectedDeviceModel
            {
                SerialNumber = serialNumber,
                EcrId = ecrId,
                AvailableComPorts = deviceDetectionService.GetAvailableComPorts(),
                ComPort = comPort
            };
        }
    }
}
