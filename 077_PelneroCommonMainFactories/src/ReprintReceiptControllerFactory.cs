/*
 * Configures the kernel that resolves the receipt-reprint controller, with no provider-dependent
 * branch. Binding modules supply messaging, global settings, the settings locator, permissions,
 * signatures and the options DAO. The controller, its presenter and WinForms view, the card
 * receipt, template and patient DAOs, and the print options service are bound directly.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.Gui.WinForms;
using Brivino.Core;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Core.Reprint;
using Brivino.Pos.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class ReprintReceiptControllerFactory : NinjectFactory<IReprintReceiptController>, IFactory<IReprintReceiptController>
    {
        protected override void Configure()
        {
            this.Kernel.Load(new MessagePresenterBindings());

            this.Kernel.Load(new GlobalSettingsServiceBindings());

            this.Kernel.Load(new SettingsLocatorBindings());

            this.Kernel.Load(new PermissionsServiceBindings());

            this.Kernel.Load(new SignatureServiceBindings());

            // Rebind, unlike Bind, first removes any existing IOptionsRecordWrapper binding, so a
            // single implementation is left for resolution.
            this.Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();

            // Resolving the controller through this kernel succeeds only if every constructor
            // dependency in its graph can be met by the bindings and modules configured here.
            this.Kernel.Bind<IReprintReceiptController>().To<ReprintReceiptController>();
            this.Kernel.Bind<ICreditCardReceiptDao>().To<CreditCardReceiptDao>();
            this.Kernel.Bind<IPatientDao>().To<PatientDao>();
            this.Kernel.Bind<IReprintReceiptView>().To<ReprintReceiptView>();
            this.Kernel.Bind<IReceiptTemplateDao>().To<ReceiptTemplateDao>();
            this.Kernel.Bind<IReprintReceiptPresenter>().To<ReprintReceiptPresenter>();
            this.Kernel.Bind<IPrintOptionsService>().To<PrintOptionsService>();
            this.Kernel.Load(new OptionsDaoBindings());
        }
    }
}
