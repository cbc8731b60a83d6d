/*
 * Contract for showing the manage-connected-device model through an invoker.
 */
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public interface IManageConnectedDevicePresenter
    {
        void Present(IInvoker invoker, ManageConnectedDeviceModel model);
    }
}
