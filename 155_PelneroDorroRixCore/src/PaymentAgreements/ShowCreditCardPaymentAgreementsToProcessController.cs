/*
 * Entry point that passes the eligible agreements to the show-to-process use case. It returns the
 * statuses recorded while that use case's dialog was open.
 */
using Pelnero.Common.Entities;
using Brivino.Core;
using System.Collections.Generic;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class ShowCreditCardPaymentAgreementsToProcessController {

        private readonly ShowCreditCardPaymentAgreementsToProcessUseCase useCase;
        /// <summary>
        /// Static factory property that is assigned from outside this class.
        /// </summary>
        public static IFactory<ShowCreditCardPaymentAgreementsToProcessController> Factory { get; set; }

        public ShowCreditCardPaymentAgreementsToProcessController(ShowCreditCardPaymentAgreementsToProcessUseCase useCase) {
            this.useCase = useCase;
        }

        public List<PaymentAgreementStatus> Execute(List<PaymentAgreementToProcess> paymentAgreementsEligibleForPayment) {
            return this.useCase.Execute(paymentAgreementsEligibleForPayment);
        }
    }
}
