/*
 * Registers one DeviceStatusPresenter, created when the module loads, which every request for
 * IDeviceStatusPresenter shares.
 */
using Pelnero.Common.Entities;
using Brivino.Pos.Core.DeviceStatus;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    internal class DeviceStatusPresenterBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IDeviceStatusPresenter>().ToConstant(new DeviceStatusPresenter());
        }
    }
}
