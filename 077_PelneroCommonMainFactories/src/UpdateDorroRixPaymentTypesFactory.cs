/*
 * Configures the kernel that resolves the payment-type updater, which is requested as a concrete
 * class. The kernel gets only the options record wrapper, the settings locator module and the
 * global settings DAO.
 */
namespace Pelnero.Common.Main.Factories
{
    using Pelnero.Common.DataAccess;
    using Pelnero.Common.Main.Factories.Bindings;
    using Pelnero.DorroRix.Core.Utility;
    using Pelnero.DorroRix.DataAccess;
    using Brivino.Core;
    using Brivino.Pos.Core.Settings;
    using Ninject;

    public class UpdateDorroRixPaymentTypesFactory: NinjectFactory<UpdateDorroRixPaymentTypes>, IFactory<UpdateDorroRixPaymentTypes>
    {
        protected override void Configure()
        {
            this.Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();

            this.Kernel.Load(new SettingsLocatorBindings());

            this.Kernel.Bind<IGlobalSettingsDao>().To<GlobalSettingsDao>();
        }
    }
}
