/*
 * Contract for adding or editing a connected device through a dialog, and for reloading the device
 * list for a data id.
 */
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices
{
    public interface IManageConnectedDeviceUseCase
    {
        ManageConnectedDeviceResponse EditDevice(IInvoker invoker, IDataId dataId, int selectedLaneId);
        ManageConnectedDeviceResponse AddDevice(IInvoker invoker, IDataId dataId);
        ManageConnectedDeviceResponse GetUpdatedDeviceList(IDataId dataId);
    }
}
