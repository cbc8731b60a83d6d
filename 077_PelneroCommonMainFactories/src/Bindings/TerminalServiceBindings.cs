using Brivino.Pos.Moneris.Core.Terminal;
using Ninject.Modules;
using Pelnero.Common.Main.Factories.Moneris;

namespace Pelnero.Common.Main.Factories.Bindings
{
    /// <summary>
    /// Exposes the Moneris action service through the provider-neutral interface as one shared
    /// instance.
    /// </summary>
    internal class TerminalServiceBindings : NinjectModule
    {
        public override void Load()
        {
            // This is a separate factory call, so this instance is not the one bound in
            // MonerisTerminalServiceBindings.
            Bind<ITerminalActionService>().ToConstant(MonerisTerminalActionServiceFactory.Make());
        }
    }
}
