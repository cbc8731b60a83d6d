/*
 * Shared flow for saving device settings and for key exchange. Execute returns
 * InvalidDeviceSettings for an empty or null port or ECR ID without touching the device. Otherwise
 * it validates on a worker thread while the status display is shown. It then asks the subclass for
 * a handler matching the validation result and returns that handler's result, passing on the
 * serial number read during validation.
 */
using System.Threading;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings
{
    public abstract class UpdateDeviceController
    {
        protected readonly ValidateDeviceSettingsUseCase ValidateDeviceSettingsUseCase;
        protected readonly IDeviceStatusPresenter DeviceStatusPresenter;
        /// <summary>
        /// Set by the worker thread and read only after Join.
        /// </summary>
        private ValidateDeviceSettingsResult validateDeviceSettingsResult;
        private Thread deviceThread;

        protected UpdateDeviceController(ValidateDeviceSettingsUseCase validateDeviceSettingsUseCase, IDeviceStatusPresenter deviceStatusPresenter)
        {
            ValidateDeviceSettingsUseCase = validateDeviceSettingsUseCase;
            DeviceStatusPresenter = deviceStatusPresenter;
        }

        public UpdateDeviceResult Execute(string comPort, string ecrId)
        {
            if (string.IsNullOrEmpty(comPort) || string.IsNullOrEmpty(ecrId))
            {
                return UpdateDeviceResult.InvalidDeviceSettings;
            }

            ValidateDeviceSettings(comPort, ecrId);

            return HandleValidationResponse(comPort, ecrId);
        }

        private void ValidateDeviceSettings(string comPort, string ecrId)
        {
            ExecuteValidateDeviceSettingsOnThread(comPort, ecrId);

            DeviceStatusPresenter.PresentDeviceStatus();

            // Waits for the worker so the validation result and serial number are set before a
            // handler is chosen.
            deviceThread.Join();
        }

        private void ExecuteValidateDeviceSettingsOnThread(string comPort, string ecrId)
        {
            deviceThread = new Thread(() =>
            {
                validateDeviceSettingsResult = ValidateDeviceSettingsUseCase.Execute(comPort, ecrId);

                // The worker closes the status display itself once validation returns.
                DeviceStatusPresenter.CloseDeviceStatus();

            });

            deviceThread.Name = "DeviceThread";
            deviceThread.Start();
        }

        protected abstract IHandleValidationResponse MakeValidationResponseHandler(ValidateDeviceSettingsResult response);

        private UpdateDeviceResult HandleValidationResponse(string comPort, string ecrId)
        {
            return MakeValidationResponseHandler(validateDeviceSettingsResult)
                .Execute(comPort, ecrId, ValidateDeviceSettingsUseCase.SerialNumberOfDevice);
        }
    }
}
