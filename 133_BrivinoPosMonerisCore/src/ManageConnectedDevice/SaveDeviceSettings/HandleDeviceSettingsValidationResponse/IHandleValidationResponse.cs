/*
 * Contract that turns a port, ECR id and serial number into an update result.
 */
namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse
{
    public interface IHandleValidationResponse
    {
        UpdateDeviceResult Execute(string comPort, string ecrId, string serialNumber);
    }
}
