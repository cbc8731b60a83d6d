using System;
using System.Collections.Generic;
using Rallato.Common.Finance;
using Rallato.PORep;

namespace Rallato.AccountAPI.PaymentAgreements.Business
{
    /// <summary>
    /// An interval as the agreement window's interval list shows it ("Monthly", "Bi-Weekly", ...).
    /// </summary>
    public class PaymentAgreementIntervalWrapper
    {
        public PaymentAgreementIntervalWrapper(EPaymentAgreementInterval intervalType)
        {
            IntervalType = intervalType;
        }

        public EPaymentAgreementInterval IntervalType { get; }

        public override string ToString()
        {
            return IntervalType.StringValue();
        }
    }

    /// <summary>
    /// The agreement window's intervals and its payment amount / payment count arithmetic, on the
    /// schedule that the agreement record (018's PmtAgreeRecord) works the standing out with.
    /// </summary>
    public static class PaymentAgreementHelper
    {
        /// <summary>In the order of the window's interval list (its indexes 0 to 3).</summary>
        public static List<PaymentAgreementIntervalWrapper> GetIntervalTypesList()
        {
            return new List<PaymentAgreementIntervalWrapper>
            {
                new PaymentAgreementIntervalWrapper(EPaymentAgreementInterval.SemiMonthly),
                new PaymentAgreementIntervalWrapper(EPaymentAgreementInterval.Weekly),
                new PaymentAgreementIntervalWrapper(EPaymentAgreementInterval.BiWeekly),
                new PaymentAgreementIntervalWrapper(EPaymentAgreementInterval.Monthly)
            };
        }

        /// <summary>How many payments of pmtAmount pay balance off (int.MaxValue: never).</summary>
        public static int CalcPmtCount(decimal balance, DateTime firstPmtDate, EPaymentAgreementInterval interval, decimal financeCharge, decimal pmtAmount)
        {
            return new PmtAgreeRecord().CalcPmtCount(balance, firstPmtDate, (int)interval, financeCharge, pmtAmount);
        }

        /// <summary>
        /// The smallest amount (in cents) that pays balance off in numPayments payments; numPayments comes
        /// back as the count that amount takes. No balance or no count gives 0 and leaves the count.
        /// </summary>
        public static decimal CalcPmtAmount(decimal balance, DateTime firstPmtDate, EPaymentAgreementInterval interval, decimal financeCharge, ref int numPayments)
        {
            if (balance <= 0 || numPayments <= 0)
                return 0m;

            decimal amount = Math.Ceiling(balance * 100m / numPayments) / 100m;
            while (CalcPmtCount(balance, firstPmtDate, interval, financeCharge, amount) > numPayments)
                amount += 0.01m;

            numPayments = CalcPmtCount(balance, firstPmtDate, interval, financeCharge, amount);
            return amount;
        }
    }
}
