/*
 * Configures the settings controller's kernel, using a feature flag to choose provider-specific
 * bindings and then adding the bindings both providers share. The Worldpay branch brings in the
 * TriPOS service, the message presenter, a Worldpay host settings DAO and a URL service, while the
 * other branch loads only the Moneris settings DAO module. Because Ninject resolves lazily, the
 * branch taken decides which implementations the controller receives.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Services.Url;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Ninject;
using Ninject.Modules;
using Ninject.Parameters;

namespace Pelnero.Common.Main.Factories
{
    public class SettingsControllerFactory : NinjectFactory<ISettingsController>
    {
        protected override void Configure()
        {
            // The flag is read when Configure runs, through the service's own factory rather than
            // through the IPosFeatureFlipperService bound below, so the provider choice is fixed
            // in this kernel's bindings.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Kernel.Load(new INinjectModule[] { new TriPosServiceBinding() });
                Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
                Kernel.Bind<IMerchantHostSettingsDao>().To<WorldpayHostSettingsDao>();
                Kernel.Bind<IUrlService>().To<UrlService>();
                // Sets a process-wide static as a side effect, so every later product lookup uses
                // the DorroRix product factory even outside this kernel.
                BrivinoProductFactory.Instance = new DorroRixProductFactory();
            }
            else
            {
                // This branch leaves BrivinoProductFactory.Instance with whatever value it already
                // had.
                Kernel.Load(new INinjectModule[] { new MonerisSettingsDaoBindings() });
            }
            Kernel.Load(new INinjectModule[] { new SettingsUseCaseBindings() });
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new LocalDorroRixSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new PrinterLocatorServiceBindings() });
            Kernel.Load(new INinjectModule[] { new PrintOptionsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new PaymentTypeServiceBindings() });
            Kernel.Load(new INinjectModule[] { new PermissionsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
            Kernel.Load(new INinjectModule[] { new PayFeatureServiceBindings() });
            Kernel.Bind<ISettingsController>().To<SettingsController>();
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
        }
    }
}
