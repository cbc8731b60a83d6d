/*
 * Key-exchange flavour of the device update controller: the base class validates port and ECR ID,
 * then this class picks the handler. A clean validation and one needing an update both lead to the
 * update-requested handler, so the user is offered a key exchange after every successful
 * connection. Connection and ECR ID errors show their own messages. The static Factory is how the
 * view model gets an instance, so it must be set before the command runs.
 */
using System;
using Brivino.Core;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.KeyExchange
{
    public class KeyExchangeController : UpdateDeviceController, IKeyExchangeController
    {
        public static IFactory<IKeyExchangeController> Factory { get; set; }
        private readonly IMessagePresenter messagePresenter;
        private readonly SaveDeviceSettingsUseCase saveDeviceSettingsUseCase;
        private readonly KeyExchangeUseCase keyExchangeUseCase;

        public KeyExchangeController(IDeviceStatusPresenter deviceStatusPresenter, ValidateDeviceSettingsUseCase validateDeviceSettingsUseCase,
            IMessagePresenter messagePresenter, SaveDeviceSettingsUseCase saveDeviceSettingsUseCase,
            KeyExchangeUseCase keyExchangeUseCase) : base(validateDeviceSettingsUseCase, deviceStatusPresenter)
        {
            this.messagePresenter = messagePresenter;
            this.saveDeviceSettingsUseCase = saveDeviceSettingsUseCase;
            this.keyExchangeUseCase = keyExchangeUseCase;
        }

        protected override IHandleValidationResponse MakeValidationResponseHandler(ValidateDeviceSettingsResult response)
        {
            switch (response)
            {
                case ValidateDeviceSettingsResult.NoError:
                // Falls through to the same handler as NoError, so an unchanged ECR ID still goes
                // through the confirmation and key exchange.
                case ValidateDeviceSettingsResult.DeviceUpdateRequired:
                    return new HandleDeviceUpdateRequested(saveDeviceSettingsUseCase, messagePresenter, DeviceStatusPresenter, keyExchangeUseCase);
                case ValidateDeviceSettingsResult.ConnectionError:
                    return new HandleConnectionError(messagePresenter);
                case ValidateDeviceSettingsResult.EcrIdError:
                    return new HandleEcrIdError(messagePresenter);
                default:
                    // Any enum value not handled above throws instead of returning a result.
                    throw new ArgumentOutOfRangeException(nameof(response), response, null);
            }
        }
    }
}
