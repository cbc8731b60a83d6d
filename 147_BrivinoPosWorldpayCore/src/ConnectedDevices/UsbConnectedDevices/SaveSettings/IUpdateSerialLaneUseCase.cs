/*
 * Contract for updating a device's serial lane for a data id, returning a save settings result.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public interface IUpdateSerialLaneUseCase
    {
        SaveSettingsResult Execute(IDataId dataId, Settings.Device device);
    }
}
