/*
 * Factory that builds the due-payment-agreement notification controller by registering its
 * collaborators on the factory's Ninject kernel. These are the WinForms view and presenter, the
 * payment agreement and notification DAOs, feature flipper and audit logging services, and the
 * default-setting DAO. Options DAO bindings come from a separate module loaded into the same
 * kernel.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Services.AuditLogger;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.Gui.WinForms;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Ninject;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class NotificationOfDuePaymentAgreementsControllerFactory : NinjectFactory<NotificationOfDuePaymentAgreementsController>, IFactory<NotificationOfDuePaymentAgreementsController>
    {
        protected override void Configure()
        {
            Kernel.Bind<INotificationOfDuePaymentAgreementsView>().To<NotificationOfDuePaymentAgreementsView>();
            Kernel.Bind<INotificationOfDuePaymentAgreementsPresenter>().To<NotificationOfDuePaymentAgreementsPresenter>();
            Kernel.Bind<IPaymentAgreementsDao>().To<PaymentAgreementsDao>();
            Kernel.Bind<IShowPaymentAgreementNotificationDao>().To<ShowPaymentAgreementNotificationDao>();
            // The feature flipper service and its DAO are bound as a pair so the kernel can build
            // the service here as well.
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
            Kernel.Bind<IAuditLoggerService>().To<AuditLoggerService>();
            // Loading the module adds all of its bindings to this kernel, so the options DAOs are
            // not listed one by one here.
            Kernel.Load(new OptionsDaoBindings());
            Kernel.Bind<IPaymentAgreementDefaultSettingDao>().To<PaymentAgreementDefaultSettingDao>();

        }
    }
}
