/*
 * Registers one Moneris terminal action service under its concrete type; its factory builds it
 * when the module loads, and every request shares it.
 */
using Brivino.Pos.Moneris.Core.Terminal;
using Ninject.Modules;
using Pelnero.Common.Main.Factories.Moneris;

namespace Pelnero.Common.Main.Factories.Bindings
{
    internal class MonerisTerminalServiceBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<MonerisTerminalActionService>().ToConstant(MonerisTerminalActionServiceFactory.Make());
        }
    }
}
