/*
 * Contract for a view that displays the manage-connected-device view model.
 */
namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public interface IManageConnectedDeviceView
    {
        void View(ManageConnectedDeviceViewModel model);
    }
}
