/*
 * Maps the triPOS service to the direct implementation, along with its header data, JSON
 * conversion and settings services. A kernel that also loads UpdateTerminalIdUseCaseBinding holds
 * two ITriPosService bindings, and a single-instance request then fails as ambiguous.
 */
using Pelnero.DorroRix.DataAccess.Worldpay;
using Pelnero.Common.Main.Json;
using Brivino.Pos.Core.Json;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Settings;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class TriPosServiceBinding : NinjectModule
    {
        public override void Load()
        {
            Bind<ITriPosService>().To<TriPosDirectService>();
            Bind<ITriPosHeaderData>().To<TriPosHeaderData>();
            Bind<IJsonConvertService>().To<JsonConvertService>();
            Bind<ITriPosSettingsService>().To<TriPosSettingsService>();
        }
    }
}
