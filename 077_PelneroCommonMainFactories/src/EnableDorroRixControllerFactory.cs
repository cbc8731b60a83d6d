/*
 * Registers in a Ninject kernel everything EnableDorroRixController needs. It combines
 * Worldpay-specific pieces, the Worldpay host settings DAO and the TriPos service module, with
 * shared settings, printing, payment type, permission and pay feature modules. Single interfaces
 * are bound directly, while groups come from binding modules loaded into the same kernel. The
 * controller is concrete and is not bound, so Ninject builds it from these registrations.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Services;
using Pelnero.Common.Services.Url;
using Pelnero.DataAccess.File;
using Pelnero.DorroRix.Core.EnableDorroRix;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class EnableDorroRixControllerFactory : NinjectFactory<EnableDorroRixController>, Brivino.Core.IFactory<EnableDorroRixController>
    {
        protected override void Configure()
        {
            // The host settings DAO is always the Worldpay implementation here, with no provider
            // check, unlike LoadMerchantSiteControllerFactory.
            Kernel.Bind<IMerchantHostSettingsDao>().To<Pelnero.DorroRix.DataAccess.Worldpay.WorldpayHostSettingsDao>();
            Kernel.Bind<IUrlService>().To<UrlService>();
            Kernel.Load(new TriPosServiceBinding());
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new SettingsUseCaseBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new OptionsDaoBindings());
            Kernel.Load(new LocalDorroRixSettingsServiceBindings());
            Kernel.Load(new PrinterLocatorServiceBindings());
            Kernel.Load(new PrintOptionsServiceBindings());
            Kernel.Load(new PaymentTypeServiceBindings());
            Kernel.Load(new PermissionsServiceBindings());
            Kernel.Load(new PayFeatureServiceBindings());
            Kernel.Bind<ISettingsController>().To<SettingsController>();
            Kernel.Bind<IProductRegistrationService>().To<ProductRegistrationService>();
            Kernel.Bind<IWebEndPointSettingsDao>().To<WebEndPointSettingsDao>();
        }
    }
}
