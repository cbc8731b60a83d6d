/*
 * Contract for saving device settings from a COM port and ECR id.
 */
namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings
{
    public interface ISaveDeviceSettingsController
    {
        UpdateDeviceResult Execute(string comPort, string ecrId);
    }
}
