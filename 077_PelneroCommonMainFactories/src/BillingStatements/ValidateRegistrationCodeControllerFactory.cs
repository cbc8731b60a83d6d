/*
 * Sets up a Ninject kernel so that a ValidateRegistrationCodeController can be built with
 * QuickBill account settings, Worldpay settings, options data access and triPOS services.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.Core;
using Ninject;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
    public class ValidateRegistrationCodeControllerFactory : NinjectFactory<ValidateRegistrationCodeController>, IFactory<ValidateRegistrationCodeController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
            Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
            Kernel.Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
            // Loading the OptionsDaoBindings module adds its bindings to the same kernel as the
            // direct bindings in this method.
            Kernel.Load(new OptionsDaoBindings());
            Kernel.Bind<ITriPosService>().To<TriPosService>();
            // Settings lookups resolve to the Worldpay-specific locator.
            Kernel.Bind<ISettingsLocator>().To<WorldpaySettingsLocator>();
        }
    }
}
