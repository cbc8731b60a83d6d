/*
 * Builds a claim payment description from the payment type, putting a resource prefix in front
 * when the claim is partly paid.
 */
using Report.Common.Properties;
using System;
using Rallato.Common.Finance;

namespace Report.Common.ReportBase
{
    public abstract class TransactionReportBase
    {
        public static string BuildDescriptionForClaim(bool partiallyPaid, EPaymentType authStatus)
        {
            string partlyString = partiallyPaid ? Resources.Part : string.Empty;
            switch (authStatus)
            {
                case EPaymentType.CheckPayment:
                    return partlyString + Resources.InsuranceCheckPayment;

                case EPaymentType.InsurancePayment:
                    return partlyString + Resources.InsuranceElectronicPayment;

                // Both credit card payment types map to the same description.
                case EPaymentType.CreditCardPayment:
                case EPaymentType.InsurancePayCreditCardPayment:
                    return partlyString + Resources.InsuranceCreditCardPayment;

                default:
                    // Any other payment type throws instead of returning a description.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
