/*
 * Maps what the serial lane update use case needs: local Worldpay settings, triPOS header data and
 * service, and the device service, with IOptionsRecordWrapper rebound to replace any earlier
 * mapping. It binds ITriPosService to TriPosService, not to the TriPosDirectService that
 * TriPosServiceBinding uses.
 */
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class UpdateTerminalIdUseCaseBinding : NinjectModule
    {
        public override void Load()
        {
            Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
            Bind<IUpdateSerialLaneUseCase>().To<UpdateSerialLaneUseCase>();
            Bind<ITriPosHeaderData>().To<TriPosHeaderData>();
            Bind<ITriPosService>().To<TriPosService>();
            Bind<IDeviceService>().To<DeviceService>();
        }
    }
}
