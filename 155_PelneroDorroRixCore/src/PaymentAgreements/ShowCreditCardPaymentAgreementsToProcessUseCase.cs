/*
 * Checks the agreement list and hands it to the presenter's dialog. A null list throws
 * ArgumentNullException before any UI opens, while an empty list is passed on and shown.
 */
using Pelnero.Common.Entities;
using System;
using System.Collections.Generic;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class ShowCreditCardPaymentAgreementsToProcessUseCase {
        private readonly IShowCreditCardPaymentAgreementsToProcessPresenter presenter;

        public ShowCreditCardPaymentAgreementsToProcessUseCase(IShowCreditCardPaymentAgreementsToProcessPresenter presenter) {
            this.presenter = presenter;
        }

        public List<PaymentAgreementStatus> Execute(List<PaymentAgreementToProcess> paymentAgreements) {
            if (paymentAgreements == null) {
                throw new ArgumentNullException("paymentAgreements", "List cannot be null");
            }

            return presenter.ShowDialog(paymentAgreements);
        }
    }
}
