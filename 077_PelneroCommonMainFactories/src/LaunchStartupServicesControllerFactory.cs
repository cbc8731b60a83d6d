/*
 * Configures a kernel for the startup services controller, covering password checking, the
 * internet connection check, the option provider and the Net Promoter Score pieces: presenter,
 * DAO, resource service and view factory. Because of the nested view factory, whatever depends on
 * IFactory<INetPromoterScoreView> can create a window when it needs one rather than receiving a
 * single view at resolve time.
 */
using Rallato.Shared.Legacy;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Common;
using Rallato.OptionProvider.Services;
using Brivino.Core;
using NetPromoterScore;
using NetPromoterScore.Interfaces;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
	public class LaunchStartupServicesControllerFactory : NinjectFactory<LaunchStartupServicesController>, IFactory<LaunchStartupServicesController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IPasswordCheckService>().To<PasswordCheckService>();
			Kernel.Bind<IInternetConnectionService>().To<InternetConnectionService>();
			Kernel.Bind<INetPromoterScorePresenter>().To<PendoNetPromoterScorePresenter>();
			Kernel.Bind<INetPromoterScoreDao>().To<NetPromoterScoreDao>();
			Kernel.Bind<IFactory<INetPromoterScoreView>>().To<NetPromoterScoreViewFactory>();
			Kernel.Bind<IPendoNpsResourceService>().To<PendoNpsResourceService>();
			Kernel.Bind<IOptionsProviderService>().To<DBOptionsProviderService>();
		}

		/// <summary>
		/// A stateless factory; the kernel constructs it, and each Make call returns a fresh
		/// window.
		/// </summary>
		public class NetPromoterScoreViewFactory : IFactory<INetPromoterScoreView>
		{
			/// <summary>
			/// Explicit interface implementation: the form is created only through IFactory, and
			/// each call yields a new NetPromoterScoreWindow.
			/// </summary>
			INetPromoterScoreView IFactory<INetPromoterScoreView>.Make()
			{
				return new NetPromoterScoreWindow();
			}
		}
	}
}
