/*
 * Sets up a Ninject kernel for printing receipts. It binds the print receipt controller interface
 * with its presenter, receipt printer, and receipt template and signature DAOs, and loads the
 * settings, local DorroRix settings, message, printer locator and options modules.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Gui.WinForms;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class PrintReceiptControllerFactory : NinjectFactory<IPrintReceiptController>, Brivino.Core.IFactory<IPrintReceiptController>
    {
        protected override void Configure()
        {
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new LocalDorroRixSettingsServiceBindings());
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new PrinterLocatorServiceBindings());
            Kernel.Bind<IReceiptTemplateDao>().To<ReceiptTemplateDao>();
            Kernel.Bind<IPrintReceiptPresenter>().To<PrintReceiptPresenter>();
            Kernel.Bind<IReceiptPrinter>().To<ReceiptPrinter>();
            Kernel.Bind<ISignatureDao>().To<SignatureDao>();
            // The explicit controller binding is needed because the factory's product type is the
            // IPrintReceiptController interface.
            Kernel.Bind<IPrintReceiptController>().To<PrintReceiptController>();
            Kernel.Load(new OptionsDaoBindings());
        }
    }
}
