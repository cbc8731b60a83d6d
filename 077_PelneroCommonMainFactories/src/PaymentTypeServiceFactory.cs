/*
 * Produces the point-of-sale payment type service from a kernel that loads the service's binding
 * module together with the global settings, options DAO and settings locator modules, plus an
 * options record wrapper.
 */
using Ninject;
using Ninject.Modules;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories
{
	public class PaymentTypeServiceFactory : NinjectFactory<Brivino.Pos.Core.Settings.IPaymentTypeService>, IFactory<Brivino.Pos.Core.Settings.IPaymentTypeService>
	{
		protected override void Configure()
		{
			// On a fresh kernel Rebind acts like Bind, and it has no effect on bindings that the
			// modules loaded afterwards add.
			Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
			Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
			Kernel.Load(new INinjectModule[] { new PaymentTypeServiceBindings() });
			Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
			Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
		}
	}
}
