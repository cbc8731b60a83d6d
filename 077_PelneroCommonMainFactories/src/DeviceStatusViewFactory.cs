/*
 * Supplies the WinForms DeviceStatusView as IDeviceStatusView, and each Make call creates a new
 * view without a container.
 */
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Gui.WinForms;

namespace Pelnero.Common.Main.Factories
{
    public class DeviceStatusViewFactory : Brivino.Core.IFactory<IDeviceStatusView>
    {
        public IDeviceStatusView Make()
        {
            return new DeviceStatusView();
        }
    }
}
