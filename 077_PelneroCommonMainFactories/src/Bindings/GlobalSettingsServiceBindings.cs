/*
 * Maps the global settings services and DAOs for whichever POS provider the feature flipper
 * reports when Load runs. Worldpay gets the Worldpay settings DAO, service and locator, and any
 * other provider gets the Moneris ones. The global settings, practice settings and PowerPay LE
 * settings mappings that follow apply in both cases. The choice is fixed at load time, so a
 * provider change takes effect only in a kernel built afterwards.
 */
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Moneris;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class GlobalSettingsServiceBindings : NinjectModule
    {
        public override void Load()
        {
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
                Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
                // Rebind drops any ISettingsLocator binding already in the kernel before adding
                // this one, so loading after another module that set a locator leaves just one.
                Rebind<ISettingsLocator>().To<WorldpaySettingsLocator>();
            }
            else
            {
                Bind<IGlobalMonerisSettingsDao>().To<GlobalMonerisSettingsDao>();
                Bind<IGlobalMonerisSettingsService>().To<GlobalMonerisSettingsService>();
                Rebind<ISettingsLocator>().To<MonerisSettingsLocator>();
            }

            Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Bind<IGlobalSettingsService>().To<GlobalSettingsService>();
            Bind<IGlobalSettingsDao>().To<GlobalSettingsDao>();
            Bind<IPracticeSettingsDao>().To<Pelnero.DataAccess.Faircom.PracticeSettingsDao>();
            Bind<IPowerPayLeSettingsDao>().To<PowerPayLeSettingsDao>();
        }
    }
}
