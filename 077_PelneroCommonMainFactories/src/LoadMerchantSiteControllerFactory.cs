/*
 * Registers what is needed to load the merchant site, and picks the settings data source by POS
 * provider while the kernel is being configured.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Services.Url;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.MerchantSite;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class LoadMerchantSiteControllerFactory : NinjectFactory<LoadMerchantSiteController>, Brivino.Core.IFactory<LoadMerchantSiteController>
    {
        protected override void Configure()
        {
            // The provider is read once, at configuration time. A Worldpay provider gets the
            // Worldpay host settings DAO and URL service, and any other provider gets the Moneris
            // settings DAO module instead.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Kernel.Bind<IMerchantHostSettingsDao>().To<Pelnero.DorroRix.DataAccess.Worldpay.WorldpayHostSettingsDao>();
                Kernel.Bind<IUrlService>().To<UrlService>();
            }
            else
            {
                Kernel.Load(new MonerisSettingsDaoBindings());
            }

            Kernel.Bind<ILoadMerchantSitePresenter>().To<LoadMerchantSitePresenter>();
            Kernel.Bind<ILoadMerchantSiteUseCase>().To<LoadMerchantSiteUseCase>();
            Kernel.Load(new SettingsLocatorBindings());
        }
    }
}
