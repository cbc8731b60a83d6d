/*
 * Outcomes of a device update: invalid settings, no error, or error.
 */
namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings
{
    public enum UpdateDeviceResult
    {
        InvalidDeviceSettings,
        NoError,
        Error
    }
}
