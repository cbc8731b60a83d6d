/*
 * Binds the device status view and reports whether it is currently showing.
 */
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.DeviceStatus
{
    public interface IDeviceStatusView : IView<DeviceStatusViewModel>
    {
        bool IsShowing { get; }    
    }
}
