/*
 * Builds an OptionsProviderController through Ninject. The QuickBill settings interface is fully
 * qualified to select the Rallato.Common.QuickBill one over the same-named interface in the
 * imported Pelnero settings namespace.
 */
using Pelnero.BillingStatements.Settings;
using Rallato.Common;
using Rallato.Common.QuickBill;
using Rallato.OptionProvider.Services;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class OptionsProviderControllerFactory : NinjectFactory<OptionsProviderController>, IFactory<OptionsProviderController>
	{
		protected override void Configure()
		{
			Kernel.Bind<Rallato.Common.QuickBill.IQuickBillSettingsService>().To<Rallato.OptionProvider.Services.QuickBillSettingsService>();
			Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
		}
	}
}
