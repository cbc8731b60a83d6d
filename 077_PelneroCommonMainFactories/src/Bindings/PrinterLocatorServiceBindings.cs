/*
 * Maps IPrinterLocatorService to PrinterLocatorService as a transient binding, so consumers never
 * share one locator instance.
 */
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Core.Printers;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    internal class PrinterLocatorServiceBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IPrinterLocatorService>().To<PrinterLocatorService>();
        }
    }
}
