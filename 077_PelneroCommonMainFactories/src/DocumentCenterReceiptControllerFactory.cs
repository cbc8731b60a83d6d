/*
 * Wires up a print-receipt controller for the document center: it loads modules for settings
 * lookup, global and local settings, message presenting and printer lookup, then binds the receipt
 * template and signature DAOs, the presenter, the controller and the receipt printer.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Brivino.Core;
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Core.Signature;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class DocumentCenterReceiptControllerFactory : NinjectFactory<IPrintReceiptController>, IFactory<IPrintReceiptController>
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
            // This choice of IReceiptPrinter decides how receipts are printed for every controller
            // this factory builds.
            Kernel.Bind<IReceiptPrinter>().To<InsuranceDocumentCenterReceiptPrinter>();
            Kernel.Bind<ISignatureDao>().To<SignatureDao>();
            Kernel.Bind<IPrintReceiptController>().To<PrintReceiptController>();

            Kernel.Load(new OptionsDaoBindings());
        }
    }
}
