/*
 * Checks that a device answers on the given port and that the ECR ID fits it. It switches to the
 * port, connects without an ECR ID, and keeps the serial number it reads before closing the
 * connection. It then compares the ECR ID with the stored serial-number pairs. Results are decided
 * in order: connection failure, an ECR ID owned by another serial number, an ECR ID different from
 * the one stored for this device, otherwise NoError. SerialNumberOfDevice stays readable
 * afterwards for the handlers.
 */
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Core.Terminal;
using System;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings
{
    public class ValidateDeviceSettingsUseCase
    {
        private readonly MonerisTerminalActionService terminalService;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;

        /// <summary>
        /// Updated only on a successful connection; after a failed one it still holds the previous
        /// run's value.
        /// </summary>
        public string SerialNumberOfDevice { get; private set; }

        public ValidateDeviceSettingsUseCase(MonerisTerminalActionService terminalService, IDeviceStatusPresenter deviceStatusPresenter, IGlobalMonerisSettingsService globalMonerisSettingsService)
        {
            this.terminalService = terminalService;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }

        public ValidateDeviceSettingsResult Execute(string comPort, string ecrId)
        {
            var response = ConnectToDevice(comPort);

            if (response.Result == ConnectionResponse.ConnectionResult.Success)
            {
                SerialNumberOfDevice = terminalService.GetTerminalSerialNumber();

                terminalService.CloseConnectionToTerminal();

                // Checked before the change test, so an ECR ID held by another device reports
                // EcrIdError even though it also differs from this device's stored one.
                if (IsEcrIdInUseOnAnotherDevice(ecrId))
                {
                    return ValidateDeviceSettingsResult.EcrIdError;
                }
                if (IsEcrIdChanging(ecrId))
                {
                    return ValidateDeviceSettingsResult.DeviceUpdateRequired;
                }

                return ValidateDeviceSettingsResult.NoError;
            }

            return ValidateDeviceSettingsResult.ConnectionError;
        }

        private bool IsEcrIdChanging(string ecrId)
        {
            var globalSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();

            // Example: serial S1 stored with ECR ID 10; a request for 11 on S1 means an update is
            // required, while 10 gives NoError.
            return globalSettings.TerminalIds.GetEcrId(SerialNumberOfDevice) != ecrId;
        }

        private bool IsEcrIdInUseOnAnotherDevice(string ecrId)
        {
            var globalSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();

            var serialNumber = globalSettings.TerminalIds.GetSerialNumber(ecrId);

            // An ECR ID with no stored owner, or owned by this same device, is not a conflict.
            if (!string.IsNullOrEmpty(serialNumber) && SerialNumberOfDevice != serialNumber)
            {
                return true;
            }

            return false;
        }

        private ConnectionResponse ConnectToDevice(string comPort)
        {
            deviceStatusPresenter.DeviceConnecting();

            try
            {
                // Any exception while switching ports becomes an Error response with message
                // details built from it, so callers see a connection failure instead of an
                // exception.
                terminalService.ChangeComPort(comPort);
            }
            catch (Exception e)
            {
                return new ConnectionResponse
                {
                    Result = ConnectionResponse.ConnectionResult.Error,
                    ErrorMessageDetails = ConnectionResponseMessageDetailsFactory.MakeMessageDetails(e)
                };
            }

            return terminalService.ConnectToTerminalWithoutEcrId();
        }
    }
}
