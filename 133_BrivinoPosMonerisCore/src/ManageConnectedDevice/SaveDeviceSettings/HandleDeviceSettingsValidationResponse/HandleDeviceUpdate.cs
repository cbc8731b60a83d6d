/*
 * Runs the device update shared by the update-requested and update-required handlers. After the
 * subclass gets the user's consent, a key exchange runs on a background thread while the device
 * status display is shown. Declining returns Error without contacting the device. Settings are
 * saved and a success message shown only when both the connection and the key exchange succeed;
 * otherwise the error details from the failing part are displayed.
 */
using System.Threading;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse
{
    public abstract class HandleDeviceUpdate : IHandleValidationResponse
    {
        private readonly SaveDeviceSettingsUseCase saveDeviceSettingsUseCase;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly KeyExchangeUseCase keyExchangeUseCase;
        protected readonly IMessagePresenter MessagePresenter;
        /// <summary>
        /// Written by the worker thread and read on the calling thread only after Join.
        /// </summary>
        private Thread keyExchangeThread;
        private KeyExchangeRequestResponse keyExchangeResponse;

        public UpdateDeviceResult Execute(string comPort, string ecrId, string serialNumber)
        {
            // Subclasses decide how consent is obtained; false skips the key exchange entirely.
            if (DoesUserWantToUpdateTheDevice())
            {
                RunKeyExchange(ecrId);

                return HandleKeyExchangeResponse(comPort, ecrId, serialNumber);
            }

            return UpdateDeviceResult.Error;
        }

        private UpdateDeviceResult HandleKeyExchangeResponse(string comPort, string ecrId, string serialNumber)
        {
            // The connection result is checked first; if it failed, the key exchange part is not
            // consulted.
            if (keyExchangeResponse.ConnectionResponse.Result == ConnectionResponse.ConnectionResult.Error)
            {
                MessagePresenter.DisplayErrorMessage(keyExchangeResponse.ConnectionResponse.ErrorMessageDetails);
                return UpdateDeviceResult.Error;
            }

            if (keyExchangeResponse.KeyExchangeResponse.Result == Terminal.KeyExchangeResponse.KeyExchangeResult.Error)
            {
                MessagePresenter.DisplayErrorMessage(keyExchangeResponse.KeyExchangeResponse.Details);
                return UpdateDeviceResult.Error;
            }

            // Reached only after both checks pass, so a failed exchange leaves stored settings
            // untouched.
            saveDeviceSettingsUseCase.Excute(comPort, ecrId, serialNumber);
            DisplayKeyExchangeSuccessMessage();
            return UpdateDeviceResult.NoError;
        }

        private void DisplayKeyExchangeSuccessMessage()
        {
            MessagePresenter.DisplayInfoMessage(new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = @"The PINpad device has been successfully setup and updated with the latest configuration from Moneris.",
                ActionStep = @"The device is now ready to perform transactions."
            });
        }

        protected HandleDeviceUpdate(SaveDeviceSettingsUseCase saveDeviceSettingsUseCase, IMessagePresenter messagePresenter, IDeviceStatusPresenter deviceStatusPresenter, KeyExchangeUseCase keyExchangeUseCase)
        {
            this.saveDeviceSettingsUseCase = saveDeviceSettingsUseCase;
            MessagePresenter = messagePresenter;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.keyExchangeUseCase = keyExchangeUseCase;
        }

        private void RunKeyExchange(string ecrId)
        {
            // The worker starts before the status display is shown and closes that display itself
            // when it finishes.
            ExecuteKeyExchangeOnThread(ecrId);

            deviceStatusPresenter.PresentDeviceStatus();

            // Join ensures keyExchangeResponse is set before HandleKeyExchangeResponse reads it.
            keyExchangeThread.Join();
        }

        private void ExecuteKeyExchangeOnThread(string ecrId)
        {
            keyExchangeThread = new Thread(() =>
            {
                keyExchangeResponse = keyExchangeUseCase.Execute(ecrId);

                deviceStatusPresenter.CloseDeviceStatus();
            });

            keyExchangeThread.Name = "KeyExchangeThread";
            keyExchangeThread.Start();
        }

        protected abstract bool DoesUserWantToUpdateTheDevice();
    }
}
