/*
 * Picks the settings locator class from the POS provider that the feature flipper reports at load
 * time: Worldpay, or otherwise Moneris. It registers that class for both the PowerPay LE locator
 * interface and the general locator interface.
 */
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Moneris;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class SettingsLocatorBindings : NinjectModule
    {
        public override void Load()
        {
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Bind<IPowerpayLeSettingsLocator>().To<WorldpaySettingsLocator>();
                // Rebind replaces any ISettingsLocator the kernel already holds, whereas the
                // IPowerpayLeSettingsLocator binding is only added.
                Rebind<ISettingsLocator>().To<WorldpaySettingsLocator>();
            }
            else
            {
                Bind<IPowerpayLeSettingsLocator>().To<MonerisSettingsLocator>();
                Rebind<ISettingsLocator>().To<MonerisSettingsLocator>();
            }
        }
    }
}
