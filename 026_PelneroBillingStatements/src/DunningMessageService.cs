/*
 * Chooses which dunning message text goes on a billing statement and loads it through the injected
 * DAO. A supplied payment agreement picks a type from its interval and its missed-payment count.
 * Without one, the type comes from how long ago the last payment was made, weighed against the
 * aging balances. Whenever that type is Unknown or has no stored message, the choice falls back to
 * a type based only on the oldest positive aging bucket and on whether the statement has primary
 * insurance. The same DAO answers the existence checks made during the choice and the final load.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.Common.Entities;
using Rallato.Common.Finance;
using Rallato.Persist.Common;
using System;

namespace Pelnero.BillingStatements
{
    public class DunningMessageService : IDunningMessageService
    {
        /// <summary>
        /// Used both to check whether a message exists for a type and to load the chosen message's
        /// text; only the load takes a connection.
        /// </summary>
        private readonly IDunningMessageDao dunningMessageDao;

        public DunningMessageService(IDunningMessageDao dunningMessageDao)
        {
            this.dunningMessageDao = dunningMessageDao;
        }

        /// <summary>
        /// Passes a null agreement, so the choice always starts from the last-payment path.
        /// </summary>
        public string GetDunningMessage(BillingStatement billingStatement, IConnection connection)
        {
            return GetDunningMessage(billingStatement, null, connection);
        }

        public string GetDunningMessage(BillingStatement billingStatement, IPaymentAgreementWithData paymentAgreement, IConnection connection)
        {
            return BuildDunningMessage(billingStatement, paymentAgreement, connection);
        }

        /// <summary>
        /// The type is fully decided before the single load call, so one load is made per
        /// statement.
        /// </summary>
        private string BuildDunningMessage(BillingStatement billingStatement, IPaymentAgreementWithData foundPaymentAgreement, IConnection connection)
        {
            DunningType type = GetDunningType(billingStatement, foundPaymentAgreement);
            return dunningMessageDao.LoadDunningMessage(type, connection);
        }

        private DunningType GetDunningType(BillingStatement billingStatement, IPaymentAgreementWithData foundPaymentAgreement)
        {
            // An agreement, when given, takes precedence over the last pay date, unless the
            // fallback below replaces its type.
            DunningType result = HasPaymentAgreement(foundPaymentAgreement)
                ? GetPaymentAgreementDunningMessageType(foundPaymentAgreement)
                : LastPaymentDunningMessage(billingStatement);

            // The fallback covers both an unrecognized case and a type with no stored text. For
            // example, a monthly agreement with 3 missed payments whose over-2 message is not
            // stored gets the aging-based type instead. The aging result is not checked again, so
            // it can still be Unknown or lack stored text.
            if (result == DunningType.Unknown || !dunningMessageDao.DunningMessageExists(result))
            {
                result = GetInsuranceOrStandardDunningMessage(billingStatement);
            }

            return result;
        }

        private static bool HasPaymentAgreement(IPaymentAgreementWithData foundPaymentAgreement)
        {
            return foundPaymentAgreement != null;
        }

        private DunningType GetInsuranceOrStandardDunningMessage(BillingStatement billingStatement)
        {
            DunningType type = DunningType.Unknown;

            // Buckets are tested oldest first, so the most overdue balance wins. For example, 10
            // in 0-30 and 5 over 90 gives an over-90 message. If every bucket is zero or negative,
            // the result is Unknown.
            if (billingStatement.BalanceOver90Days > 0)
            {
                type = HasInsurance(billingStatement) ? DunningType.Insurance_Over90 : DunningType.Standard_Over90;
            }
            else if (billingStatement.Balance61to90Days > 0)
            {
                type = HasInsurance(billingStatement) ? DunningType.Insurance_60_90 : DunningType.Standard_60_90;
            }
            else if (billingStatement.Balance31to60Days > 0)
            {
                type = HasInsurance(billingStatement) ? DunningType.Insurance_30_60 : DunningType.Standard_30_60;
            }
            else if (billingStatement.Balance0to30Days > 0)
            {
                type = HasInsurance(billingStatement) ? DunningType.Insurance_0_30 : DunningType.Standard_0_30;
            }
            return type;
        }

        /// <summary>
        /// A zero id means no primary insurance and selects the Standard variants.
        /// </summary>
        private static bool HasInsurance(BillingStatement billingStatement)
        {
            return billingStatement.PrimaryInsuranceId != 0;
        }

        private DunningType GetPaymentAgreementDunningMessageType(IPaymentAgreementWithData foundPaymentAgreement)
        {
            // Interval is cast to the enum. A value matching none of the cases returns Unknown,
            // and the caller then falls back to the aging message.
            switch ((EPaymentAgreementInterval)foundPaymentAgreement.Interval)
            {
                case EPaymentAgreementInterval.Monthly:
                    return PaymentAgreementMissedOver2MonthlyPayments(foundPaymentAgreement);

                case EPaymentAgreementInterval.SemiMonthly:
                    return PaymentAgreementMissedOver2SemiMonthlyPayments(foundPaymentAgreement);

                case EPaymentAgreementInterval.BiWeekly:
                    return PaymentAgreementMissedOver2BiWeeklyPayments(foundPaymentAgreement);

                case EPaymentAgreementInterval.Weekly:
                    return PaymentAgreementMissedOver2WeeklyPayments(foundPaymentAgreement);
            }
            return DunningType.Unknown;
        }

        /// <summary>
        /// Maps missed counts 0, 1 and 2 to their own types. Any other count, including 3 or more
        /// and any negative value, falls to the Over2 type. The three sibling methods below use the
        /// same mapping for their intervals.
        /// </summary>
        private static DunningType PaymentAgreementMissedOver2WeeklyPayments(IPaymentAgreementWithData foundPaymentAgreement)
        {
            switch (foundPaymentAgreement.NumberofPaymentsMissed)
            {
                case 0:
                    return DunningType.PaymentAgreementMissed0WeeklyPayments;

                case 1:
                    return DunningType.PaymentAgreementMissed1WeeklyPayments;

                case 2:
                    return DunningType.PaymentAgreementMissed2WeeklyPayments;

                default:
                    return DunningType.PaymentAgreementMissedOver2WeeklyPayments;
            }
        }

        private static DunningType PaymentAgreementMissedOver2BiWeeklyPayments(IPaymentAgreementWithData foundPaymentAgreement)
        {
            switch (foundPaymentAgreement.NumberofPaymentsMissed)
            {
                case 0:
                    return DunningType.PaymentAgreementMissed0BiWeeklyPayments;

                case 1:
                    return DunningType.PaymentAgreementMissed1BiWeeklyPayments;

                case 2:
                    return DunningType.PaymentAgreementMissed2BiWeeklyPayments;

                default:
                    return DunningType.PaymentAgreementMissedOver2BiWeeklyPayments;
            }
        }

        private static DunningType PaymentAgreementMissedOver2SemiMonthlyPayments(IPaymentAgreementWithData foundPaymentAgreement)
        {
            switch (foundPaymentAgreement.NumberofPaymentsMissed)
            {
                case 0:
                    return DunningType.PaymentAgreementMissed0SemiMonthlyPayments;

                case 1:
                    return DunningType.PaymentAgreementMissed1SemiMonthlyPayments;

                case 2:
                    return DunningType.PaymentAgreementMissed2SemiMonthlyPayments;

                default:
                    return DunningType.PaymentAgreementMissedOver2SemiMonthlyPayments;
            }
        }

        private static DunningType PaymentAgreementMissedOver2MonthlyPayments(IPaymentAgreementWithData foundPaymentAgreement)
        {
            switch (foundPaymentAgreement.NumberofPaymentsMissed)
            {
                case 0:
                    return DunningType.PaymentAgreementMissed0MonthlyPayments;

                case 1:
                    return DunningType.PaymentAgreementMissed1MonthlyPayments;

                case 2:
                    return DunningType.PaymentAgreementMissed2MonthlyPayments;

                default:
                    return DunningType.PaymentAgreementMissedOver2MonthlyPayments;
            }
        }

        private DunningType LastPaymentDunningMessage(BillingStatement billingStatement)
        {
            // A pay date at DateTime.MinValue, the default for an unset DateTime, is treated as no
            // payment on record, so no last-payment type applies and the caller falls back to
            // aging.
            if (billingStatement.LastPayDate <= DateTime.MinValue)
            {
                return DunningType.Unknown;
            }

            // Ranges are checked in increasing age and the first match wins. A pay date exactly 30
            // days back matches 0-30, not 31-60. Because the bounds are whole days from a date
            // with a time part, a date between day 30 and day 31 matches no range and gives
            // Unknown.
            if (IsLastPayDateBetween(0, 30, billingStatement))
            {
                return GetDunningType0To30(billingStatement);
            }

            if (IsLastPayDateBetween(31, 60, billingStatement))
            {
                return GetDunningType31To60(billingStatement);
            }

            if (IsLastPayDateBetween(61, 90, billingStatement))
            {
                return GetDunningType61To90(billingStatement);
            }

            if (IsLastPayDateOver90(billingStatement))
            {
                return GetDunningTypeOver90(billingStatement);
            }

            return DunningType.Unknown;
        }

        /// <summary>
        /// A pay date exactly 90 days back also passes this test, but the 61-90 range is checked
        /// first and claims it.
        /// </summary>
        private static bool IsLastPayDateOver90(BillingStatement billingStatement)
        {
            return billingStatement.LastPayDate <= billingStatement.ReportDate.AddDays(-90);
        }

        /// <summary>
        /// Within 0 to 30 days only the youngest type is possible. It is Unknown when that message
        /// is missing or every aging bucket is zero or below.
        /// </summary>
        private DunningType GetDunningType0To30(BillingStatement billingStatement)
        {
            if (!IsLastPayment0_30(billingStatement))
            {
                return DunningType.Unknown;
            }

            return DunningType.LastPayment_0_30;
        }

        /// <summary>
        /// Prefers the type matching the pay-date range and steps down to a younger type when that
        /// message is missing or its balances are not positive. Example: paid 45 days before the
        /// report date, with only 20 in the 0-30 bucket, the 30-60 test fails on balance and the
        /// result is LastPayment_0_30.
        /// </summary>
        private DunningType GetDunningType31To60(BillingStatement billingStatement)
        {
            if (IsLastPayment30_60(billingStatement))
            {
                return DunningType.LastPayment_30_60;
            }

            if (IsLastPayment0_30(billingStatement))
            {
                return DunningType.LastPayment_0_30;
            }

            return DunningType.Unknown;
        }

        private DunningType GetDunningType61To90(BillingStatement billingStatement)
        {
            if (IsLastPayment60_90(billingStatement))
            {
                return DunningType.LastPayment_60_90;
            }

            if (IsLastPayment30_60(billingStatement))
            {
                return DunningType.LastPayment_30_60;
            }

            if (IsLastPayment0_30(billingStatement))
            {
                return DunningType.LastPayment_0_30;
            }

            return DunningType.Unknown;
        }

        /// <summary>
        /// Tries all four types from oldest to youngest, so an over-90 pay date with only a 61-90
        /// balance of 15 gives LastPayment_60_90.
        /// </summary>
        private DunningType GetDunningTypeOver90(BillingStatement billingStatement)
        {
            if (IsLastPaymentOver90(billingStatement))
            {
                return DunningType.LastPayment_Over90;
            }

            if (IsLastPayment60_90(billingStatement))
            {
                return DunningType.LastPayment_60_90;
            }

            if (IsLastPayment30_60(billingStatement))
            {
                return DunningType.LastPayment_30_60;
            }

            if (IsLastPayment0_30(billingStatement))
            {
                return DunningType.LastPayment_0_30;
            }

            return DunningType.Unknown;
        }

        /// <summary>
        /// Both bounds are inclusive and are counted back from the report date. With bounds 31 and
        /// 60, pay dates 31 and 60 days back both match. A pay date later than the report date
        /// fails every range and the over-90 test, so it gives Unknown.
        /// </summary>
        private bool IsLastPayDateBetween(int startDays, int endDays, BillingStatement statement)
        {
            return statement.LastPayDate <= statement.ReportDate.AddDays(-startDays)
                   && statement.LastPayDate >= statement.ReportDate.AddDays(-endDays);
        }

        /// <summary>
        /// Each of these four checks needs a stored message for its type and a positive balance in
        /// its own bucket or any older one, so older debt also justifies a younger message. The DAO
        /// is asked first, so it is queried even when every balance is zero.
        /// </summary>
        private bool IsLastPaymentOver90(BillingStatement statement)
        {
            return dunningMessageDao.DunningMessageExists(DunningType.LastPayment_Over90)
                   && statement.BalanceOver90Days > 0;
        }

        private bool IsLastPayment60_90(BillingStatement statement)
        {
            return dunningMessageDao.DunningMessageExists(DunningType.LastPayment_60_90)
                   && (statement.Balance61to90Days > 0 || statement.BalanceOver90Days > 0);
        }

        private bool IsLastPayment30_60(BillingStatement statement)
        {
            return dunningMessageDao.DunningMessageExists(DunningType.LastPayment_30_60)
                   && (statement.Balance31to60Days > 0 || statement.Balance61to90Days > 0 ||
                       statement.BalanceOver90Days > 0);
        }

        /// <summary>
        /// Accepts a positive amount in any bucket, which is why it serves as the last step-down in
        /// every range.
        /// </summary>
        private bool IsLastPayment0_30(BillingStatement statement)
        {
            return dunningMessageDao.DunningMessageExists(DunningType.LastPayment_0_30)
                   && (statement.Balance0to30Days > 0 || statement.Balance31to60Days > 0 ||
                       statement.Balance61to90Days > 0 || statement.BalanceOver90Days > 0);
        }
    }
}
