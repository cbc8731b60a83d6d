/*
 * Outcomes of validating device settings, including a case where the device needs an update.
 */
namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings
{
    public enum ValidateDeviceSettingsResult
    {
        NoError,
        ConnectionError,
        EcrIdError,
        DeviceUpdateRequired
    }
}
