/*
 * Maps the notification controller, use case, view and DAO interfaces to concrete classes, and
 * loads the options DAO bindings, so the kernel can build an INotificationController.
 */
using Pelnero.BillingStatements.Education;
using Pelnero.Common.Main.Factories;
using Pelnero.Common.Main.Factories.Bindings;
using Brivino.Core;
using Ninject;
using Ninject.Syntax;

namespace Pelnero.BillingStatements.DataAccess.Factories
{
    public class NotificationControllerFactory : NinjectFactory<INotificationController>, Brivino.Core.IFactory<INotificationController>
    {
        protected override void Configure()
        {
            Kernel.Bind<INotificationDao>().To<NotificationDao>();
            Kernel.Bind<INotificationUseCase>().To<NotificationUseCase>();
            Kernel.Bind<INotificationController>().To<NotificationController>();
            Kernel.Bind<INotificationView>().To<NotificationView>();
            // The options DAO bindings are shared with the other factories through the
            // OptionsDaoBindings module.
            Kernel.Load(new OptionsDaoBindings());
        }
    }
}
