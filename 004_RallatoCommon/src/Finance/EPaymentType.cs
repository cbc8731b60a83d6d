/*
 * Byte insurance payment kind whose display text comes from Rallato.Common.Attributes' Description
 * attribute, not System.ComponentModel's.
 */
using Rallato.Common.Attributes;

namespace Rallato.Common.Finance
{
    public enum EPaymentType : byte
    {
        /// <summary>
        /// Two strings are given here; the second is the Cheque spelling of the same label.
        /// </summary>
        [Description(" Insurance Check Payment", " Insurance Cheque Payment")]
        CheckPayment = 0,
        [Description(" Insurance Electronic Payment")]
        InsurancePayment = 1,
        [Description(" Insurance Credit Card Payment")]
        CreditCardPayment = 2,
        [Description(" InsurancePay Credit Card Payment")]
        InsurancePayCreditCardPayment = 3
    }
}
