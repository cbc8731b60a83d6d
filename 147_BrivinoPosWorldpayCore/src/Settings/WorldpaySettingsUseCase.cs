/*
 * Gathers everything the Worldpay settings screen needs and hands it to the presenter. For the
 * given account id it reads the stored credentials, checks whether the triPOS component is
 * installed, loads the connected devices and asks the feature switch whether the cloud provider is
 * active, then packs these into a new WorldpaySettingsModel. The presenter receives that model
 * together with the invoker.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class WorldpaySettingsUseCase : IMerchantSettingsUseCase
    {
        private readonly GlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly IValidateTriPosService validateTriPosService;
        private readonly IDeviceService deviceService;
        private readonly IPosFeatureFlipperService posFeatureFlipperService;

        public WorldpaySettingsUseCase(GlobalWorldpaySettingsService globalWorldpaySettingsService, IValidateTriPosService validateTriPosService, IDeviceService deviceService, IPosFeatureFlipperService posFeatureFlipperService)
        {
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
            this.validateTriPosService = validateTriPosService;
            this.deviceService = deviceService;
            this.posFeatureFlipperService = posFeatureFlipperService;
        }

        public void Execute(IDataId dataId, IInvoker invoker, IMerchantSettingsPresenter merchantSettingsPresenter)
        {
            var globalWorldpaySettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(dataId);
            // The account id is kept on the model so that later saves and device operations refer
            // to the same account.
            var config = new WorldpaySettingsModel
            {
                Name = globalWorldpaySettings.Name,
                AccountId = globalWorldpaySettings.AccountId,
                AcceptorId = globalWorldpaySettings.AcceptorId,
                AccountToken = globalWorldpaySettings.AccountToken,
                TriPosInstalled = validateTriPosService.IsInstalled(),
                Devices = GetDevices(dataId),
                IsTriPosCloud = posFeatureFlipperService.PosProviderIs(PosProvider.WorldpayCloud),
                DataId = dataId
            };

            merchantSettingsPresenter.Present(invoker, config);
        }

        /// <summary>
        /// Any exception from the device service becomes an empty list, so the settings screen
        /// still opens and the presenter's SetDeviceViewModels call receives a list rather than
        /// failing.
        /// </summary>
        private List<DeviceViewModel> GetDevices(IDataId dataId)
        {
            try
            {
                return deviceService.GetDevices(dataId);
            }
            catch
            {
                return new List<DeviceViewModel>();
            }
        }
    }
}
