/*
 * Configures the Ninject kernel used to build a ReloadWorldpaySettingsController. It binds the
 * global Worldpay settings service and DAO, then loads the options DAO and settings locator
 * modules.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.WorldpaySettings;
using Brivino.Core;
using Brivino.Pos.Worldpay.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
   public class ReloadWorldpaySettingsControllerFactory : NinjectFactory<ReloadWorldpaySettingsController>, IFactory<ReloadWorldpaySettingsController>
   {
      protected override void Configure()
      {
         Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
         Kernel.Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
         Kernel.Load(new OptionsDaoBindings());
         Kernel.Load(new SettingsLocatorBindings());
      }
   }
}
