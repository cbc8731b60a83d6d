/*
 * Save flavour of the device update controller: after the base class validates, this class maps
 * each validation result to a handler. A clean result goes to HandleNoError, which receives only
 * the save use case. A changed ECR ID leads to the update-required prompt and key exchange.
 * Connection and ECR ID errors show their messages. Unlike the key-exchange controller, NoError
 * here does not go through the key-exchange handler. The static Factory supplies instances to the
 * view model's OK command.
 */
using System;
using Brivino.Core;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings
{
    public class SaveDeviceSettingsController : UpdateDeviceController, ISaveDeviceSettingsController
    {
        private readonly SaveDeviceSettingsUseCase saveDeviceSettingsUseCase;
        private readonly IMessagePresenter messagePresenter;
        private readonly KeyExchangeUseCase keyExchangeUseCase;

        public static IFactory<ISaveDeviceSettingsController> Factory { get; set; }

        public SaveDeviceSettingsController(ValidateDeviceSettingsUseCase validateDeviceSettingsUseCase, IDeviceStatusPresenter deviceStatusPresenter,
            IMessagePresenter messagePresenter, SaveDeviceSettingsUseCase saveDeviceSettingsUseCase,
            KeyExchangeUseCase keyExchangeUseCase) : base(validateDeviceSettingsUseCase, deviceStatusPresenter)
        {
            this.saveDeviceSettingsUseCase = saveDeviceSettingsUseCase;
            this.messagePresenter = messagePresenter;
            this.keyExchangeUseCase = keyExchangeUseCase;
        }

        protected override IHandleValidationResponse MakeValidationResponseHandler(ValidateDeviceSettingsResult response)
        {
            switch (response)
            {
                case ValidateDeviceSettingsResult.NoError:
                    return new HandleNoError(saveDeviceSettingsUseCase);
                case ValidateDeviceSettingsResult.ConnectionError:
                    return new HandleConnectionError(messagePresenter);
                case ValidateDeviceSettingsResult.EcrIdError:
                    return new HandleEcrIdError(messagePresenter);
                case ValidateDeviceSettingsResult.DeviceUpdateRequired:
                    // Example: a device stored under ECR ID 10 but submitted with 11 validates as
                    // DeviceUpdateRequired and gets this prompt.
                    return new HandleDeviceUpdateRequired(saveDeviceSettingsUseCase, messagePresenter, DeviceStatusPresenter, keyExchangeUseCase);

                default:
                    throw new ArgumentOutOfRangeException(nameof(response), response, null);
            }
        }
    }
}
