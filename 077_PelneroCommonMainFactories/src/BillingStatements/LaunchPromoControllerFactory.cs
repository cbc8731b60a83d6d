/*
 * Builds a LaunchPromoController through Ninject, mapping the URL service, the promo use case and
 * a message presenter. These three are the only interface mappings this method adds.
 */
using Pelnero.BillingStatements.Generate;
using Pelnero.Common.Services.Url;
using Brivino.Core;
using Brivino.Core.Ui.Wpf;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class LaunchPromoControllerFactory : NinjectFactory<LaunchPromoController>, IFactory<LaunchPromoController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IUrlService>().To<UrlService>();
			Kernel.Bind<ILaunchPromoUseCase>().To<LaunchPromoUseCase>();
			Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
		}
	}
}
