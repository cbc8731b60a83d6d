/*
 * Entry point for the due payment agreement notification. ShowNotification runs the notification
 * use case, which checks its own conditions before anything is shown.
 */
using Brivino.Core;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class NotificationOfDuePaymentAgreementsController {
        private readonly NotificationOfDuePaymentAgreementsUseCase useCase;
        public static IFactory<NotificationOfDuePaymentAgreementsController> Factory { get; set; }

        public NotificationOfDuePaymentAgreementsController(NotificationOfDuePaymentAgreementsUseCase useCase) {
            this.useCase = useCase;
        }
        public void ShowNotification() {
            this.useCase.Execute();
        }
    }
}
