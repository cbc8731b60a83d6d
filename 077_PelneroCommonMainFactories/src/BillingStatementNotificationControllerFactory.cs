/*
 * Binds the notification DAO, use case, controller and view to their implementations and loads the
 * options data-access module, so Ninject can assemble an INotificationController and whichever of
 * these it depends on.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.BillingStatements.Education;
using Brivino.Core;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class BillingStatementNotificationControllerFactory : NinjectFactory<INotificationController>, IFactory<INotificationController>
    {
        protected override void Configure()
        {
            Kernel.Bind<INotificationDao>().To<NotificationDao>();
            Kernel.Bind<INotificationUseCase>().To<NotificationUseCase>();
            Kernel.Bind<INotificationController>().To<NotificationController>();
            Kernel.Bind<INotificationView>().To<NotificationView>();
            Kernel.Load(new OptionsDaoBindings());
        }
    }
}
