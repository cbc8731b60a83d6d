/*
 * Handles the no-error validation outcome by saving the device's COM port, ECR id and serial
 * number through SaveDeviceSettingsUseCase, then reporting NoError.
 */
using Brivino.Logging;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse
{
    public class HandleNoError : IHandleValidationResponse
    {
        readonly SaveDeviceSettingsUseCase saveDeviceSettingsUseCase;

        public HandleNoError(SaveDeviceSettingsUseCase saveDeviceSettingsUseCase)
        {
            this.saveDeviceSettingsUseCase = saveDeviceSettingsUseCase;
        }

        /// <summary>
        /// NoError is returned only after the save call returns; an exception from it propagates
        /// instead.
        /// </summary>
        public UpdateDeviceResult Execute(string comPort, string ecrId, string serialNumber)
        {
            saveDeviceSettingsUseCase.Excute(comPort, ecrId, serialNumber);
            return UpdateDeviceResult.NoError;
        }
    }
}
