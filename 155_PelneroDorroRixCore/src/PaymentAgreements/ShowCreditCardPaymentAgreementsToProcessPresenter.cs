/*
 * Opens the to-process dialog with a new view model holding the eligible agreements. It returns
 * that view model's PaymentAgreementStatuses once view.View returns.
 */
using Pelnero.Common.Entities;
using System.Collections.Generic;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class ShowCreditCardPaymentAgreementsToProcessPresenter : IShowCreditCardPaymentAgreementsToProcessPresenter {

        private readonly IShowCreditCardPaymentAgreementsToProcessView view;

        public ShowCreditCardPaymentAgreementsToProcessPresenter(IShowCreditCardPaymentAgreementsToProcessView view) {
            this.view = view;
        }

        public List<PaymentAgreementStatus> ShowDialog(List<PaymentAgreementToProcess> paymentAgreementsEligibleForPayment) {
            var viewModel = new ShowCreditCardPaymentsAgreementsToProcessViewModel(view) {
                PaymentAgreementsEligibleForPayment = paymentAgreementsEligibleForPayment
            };
            view.View(viewModel);
            // This is whatever Update added before this point, and it is empty if Process never
            // ran.
            return viewModel.PaymentAgreementStatuses;
        }
    }
}
