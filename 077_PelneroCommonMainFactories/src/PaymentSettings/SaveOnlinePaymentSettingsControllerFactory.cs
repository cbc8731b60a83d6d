/*
 * Configures the Ninject kernel that builds a SaveOnlinePaymentSettingsController. It binds the
 * online payment use case, feature flipper, general settings, payment type and web sync DAOs, a
 * WPF command factory and the user DAO. It then loads global settings and settings locator
 * modules.
 */
using Pelnero.BillingStatements.Settings;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Rallato.BridaTo.BraroTix.Daos;
using Rallato.Common.Mvvm;
using Rallato.BridaTo.BraroTix;
using Brivino.Gui.Mvvm;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.ImportSettings;
using Rallato.PaymentSettings.UI;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class SaveOnlinePaymentSettingsControllerFactory: NinjectFactory<SaveOnlinePaymentSettingsController>, IFactory<SaveOnlinePaymentSettingsController>
    {
        protected override void Configure()
        {
            // Rebind replaces any binding for IOptionsRecordWrapper already in the kernel at this
            // point instead of adding a second one.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Bind<IOnlinePaymentSettingsUseCase>().To<OnlinePaymentSettingsUseCase>();
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IGeneralSettingsDao>().To<GeneralSettingsDao>();
            Kernel.Bind<IPaymentTypeService>().To<PaymentTypeService>();
            Kernel.Bind<IWebSyncOptionsDao>().To<WebSyncOptionsDao>();
            Kernel.Bind<IPaymentTypeDao>().To<PaymentTypeDao>();
            // The concrete OnlinePaymentSettingsUserControl is bound here, so the kernel creates
            // the UI control itself rather than receiving it from a caller.
            Kernel.Bind<IOnlinePaymentSettingsUserControl>().To<OnlinePaymentSettingsUserControl>();
            // Any ICommandFactory dependency in this graph gets the WPF implementation.
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
            Kernel.Bind<IUserInfoDao>().To<Pelnero.BillingStatements.DataAccess.Daos.UserInfoDao>();
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new SettingsLocatorBindings());
        }
    }
}
