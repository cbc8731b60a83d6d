/*
 * Maps IPrintOptionsService to PrintOptionsService; no scope is set, so each request gets a new
 * instance.
 */
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Core.Settings;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    internal class PrintOptionsServiceBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IPrintOptionsService>().To<PrintOptionsService>();
        }
    }
}
