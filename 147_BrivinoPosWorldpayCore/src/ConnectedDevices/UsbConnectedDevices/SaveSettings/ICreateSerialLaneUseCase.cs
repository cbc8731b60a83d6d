/*
 * Contract for creating a serial lane for a device, taking the status presenter as an argument and
 * returning a save settings result.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public interface ICreateSerialLaneUseCase
    {
        SaveSettingsResult Execute(IDataId dataId, Settings.Device device, IDeviceStatusPresenter deviceStatusPresenter);
    }
}
