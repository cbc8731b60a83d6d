/*
 * Shows the agreements eligible for payment in a dialog and returns a status list for them.
 */
#region

using System.Collections.Generic;
using Pelnero.Common.Entities;

#endregion

namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    public interface IShowCreditCardPaymentAgreementsToProcessPresenter
    {
        List<PaymentAgreementStatus> ShowDialog(List<PaymentAgreementToProcess> paymentAgreementsEligibleForPayment);
    }
}
