/*
 * Builds an OnlinePaymentSettingsController around a caller-supplied user control. Configure
 * registers bindings for general settings, payment types, user info, feature flags and web sync
 * options, and loads shared global-settings and settings-locator modules. Make resolves three
 * dependencies from the kernel, then constructs the use case and controller by hand, so the
 * control can be passed in at runtime.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.Main.Factories.Bindings;
using Rallato.Common.Mvvm;
using Rallato.BridaTo.BraroTix;
using Rallato.BridaTo.BraroTix.Daos;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.ImportSettings;
using Pelnero.DorroRix.DataAccess;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class OnlinePaymentSettingsControllerFactory : NinjectFactory<OnlinePaymentSettingsController>, IFactory<OnlinePaymentSettingsController>, IOnlinePaymentSettingsControllerFactory
    {
        protected override void Configure()
        {
            Kernel.Bind<IOnlinePaymentSettingsUseCase>().To<OnlinePaymentSettingsUseCase>();
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IGeneralSettingsDao>().To<GeneralSettingsDao>();
            Kernel.Bind<IPaymentTypeService>().To<PaymentTypeService>();
            Kernel.Bind<IWebSyncOptionsDao>().To<WebSyncOptionsDao>();
            Kernel.Bind<IPaymentTypeDao>().To<PaymentTypeDao>();
            Kernel.Bind<IUserInfoDao>().To<UserInfoDao>();
            // Modules are loaded after the direct bindings; their own bindings join the same
            // kernel.
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new SettingsLocatorBindings());
        }

        /// <summary>
        /// The use case is built with new rather than taken from the IOnlinePaymentSettingsUseCase
        /// binding, because the control argument is only known at call time.
        /// </summary>
        public OnlinePaymentSettingsController Make(IOnlinePaymentSettingsUserControl control)
        {
            // PrepareFactory runs before any Kernel.Get, so the kernel is ready when the DAOs and
            // service are resolved.
            PrepareFactory();
            var generalSettingsDao = Kernel.Get<IGeneralSettingsDao>();
            var paymentTypeService = Kernel.Get<IPaymentTypeService>();
            var userInfoDao = Kernel.Get<IUserInfoDao>();

            // A fresh CommandFactoryWpf is passed directly instead of coming from the kernel.
            return new OnlinePaymentSettingsController(new OnlinePaymentSettingsUseCase(control,
                generalSettingsDao,
                paymentTypeService,
                userInfoDao,
                new CommandFactoryWpf()));
        }
    }
}
