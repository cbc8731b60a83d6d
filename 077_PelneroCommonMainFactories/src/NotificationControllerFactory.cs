/*
 * Resolves the notification controller through its interface, so the INotificationController
 * binding is what Make returns. Configure also binds the use case, the view and the notification
 * and feature-installed DAOs, and loads the options DAO module.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.Education;
using Brivino.Core;
using Ninject;
using Ninject.Modules;
using Ninject.Syntax;

namespace Pelnero.Common.Main.Factories
{
	public class NotificationControllerFactory : NinjectFactory<INotificationController>, IFactory<INotificationController>
	{
		protected override void Configure()
		{
			Kernel.Bind<INotificationDao>().To<NotificationDao>();
			Kernel.Bind<INotificationUseCase>().To<NotificationUseCase>();
			Kernel.Bind<INotificationController>().To<NotificationController>();
			Kernel.Bind<INotificationView>().To<NotificationView>();
			Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
			Kernel.Bind<IFeatureInstalledDao>().To<FeatureInstalledDao>();
		}
	}
}
