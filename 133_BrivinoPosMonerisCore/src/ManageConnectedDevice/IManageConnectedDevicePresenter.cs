/*
 * Contract for presenting a model of the managed connected device.
 */
namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public interface IManageConnectedDevicePresenter
    {
        void Present(ManageConnectedDeviceModel model);
    }
}
