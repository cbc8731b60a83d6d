using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.Common.Entities;
using Rallato.Common.Finance;
using Rallato.Persist.Common;
using System;

namespace Pelnero.BillingStatements
{
    /// <summary>
    /// Chooses which reminder text goes on a statement. A payment plan takes priority, then the
    /// last payment date. The aging buckets with the insurance flag are the fallback whenever the
    /// first choice gives no message or no text is stored for it.
    /// </summary>
    public class DunningMessageService : IDunningMessageService
    {
        private readonly IDunningMessageDao dunningMessageDao;

        public DunningMessageService(IDunningMessageDao dunningMessageDao)
        {
            this.dunningMessageDao = dunningMessageDao;
        }

        public string GetDunningMessage(BillingStatement billingStatement, IConnection connection)
        {
            return GetDunningMessage(billingStatement, null, connection);
        }

        public string GetDunningMessage(BillingStatement billingStatement, IPaymentAgreementWithData paymentAgreement, IConnection connection)
        {
            return BuildDunningMessage(billingStatement, paymentAgreement, connection);
        }

        private string BuildDunningMessage(BillingStatement billingStatement, IPaymentAgreementWithData foundPaymentAgreement, IConnection connection)
        {
            DunningType type = GetDunningType(billingStatement, foundPaymentAgreement);
            return dunningMessageDao.LoadDunningMessage(type, connection);
        }

        private DunningType GetDunningType(BillingStatement billingStatement, IPaymentAgreementWithData foundPaymentAgreement)
        {
            DunningType result = HasPaymentAgreement(foundPaymentAgreement)
                ? GetPaymentAgreementDunningMessageType(foundPaymentAgreement)
                : LastPaymentDunningMessage(billingStatement);

            // Falls back when the chosen type has no stored text. Otherwise a plan or last-payment
            // rule with no text would leave the statement with no reminder, even though an aging
            // message could apply.
            if (result == DunningType.NoMessage || !dunningMessageDao.DunningMessageExists(result))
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
            DunningType type = DunningType.NoMessage;

            // Buckets are tested oldest first, so the most overdue balance wins. For example, 10
            // in 0-30 and 5 over 90 gives an over-90 message. If every bucket is zero or negative,
            // the result is NoMessage.
            if (billingStatement.BalanceOver90Days > 0)
            {
                type = HasInsurance(billingStatement) ? DunningType.InsuranceOver90 : DunningType.Over90;
            }
            else if (billingStatement.Balance61to90Days > 0)
            {
                type = HasInsurance(billingStatement) ? DunningType.Insurance61to90 : DunningType.D61to90;
            }
            else if (billingStatement.Balance31to60Days > 0)
            {
                type = HasInsurance(billingStatement) ? DunningType.Insurance31to60 : DunningType.D31to60;
            }
            else if (billingStatement.Balance0to30Days > 0)
            {
                type = HasInsurance(billingStatement) ? DunningType.Insurance0to30 : DunningType.D0to30;
            }
            return type;
        }

        private static bool HasInsurance(BillingStatement billingStatement)
        {
            // An insurance id of zero means no primary insurance.
            return billingStatement.PrimaryInsuranceId != 0;
        }

        private DunningType GetPaymentAgreementDunningMessageType(IPaymentAgreementWithData foundPaymentAgreement)
        {
            // Interval is cast to the enum. A value matching none of the cases returns NoMessage,
            // and the caller then falls back to the aging message.
            switch ((EPaymentAgreementInterval)foundPaymentAgreement.Interval)
            {
                case EPaymentAgreementInterval.Monthly:
                    return PaymentAgreementMissedOver2MonthlyPayments(foundPaymentAgreement);

                case EPaymentAgreementInterval.Semimonthly:
                    return PaymentAgreementMissedOver2SemiMonthlyPayments(foundPaymentAgreement);

                case EPaymentAgreementInterval.Biweekly:
                    return PaymentAgreementMissedOver2BiWeeklyPayments(foundPaymentAgreement);

                // Weekly, daily and other intervals share the weekly message set.
                case EPaymentAgreementInterval.Weekly:
                case EPaymentAgreementInterval.Daily:
                case EPaymentAgreementInterval.Other:
                    return PaymentAgreementMissedOver2WeeklyPayments(foundPaymentAgreement);
            }
            return DunningType.NoMessage;
        }

        private static DunningType PaymentAgreementMissedOver2WeeklyPayments(IPaymentAgreementWithData foundPaymentAgreement)
        {
            // Three or more missed payments, including any negative count, fall to the default and
            // give the third-level message.
            switch (foundPaymentAgreement.NumberofPaymentsMissed)
            {
                case 0:
                    return DunningType.PaymentDueW0;

                case 1:
                    return DunningType.PaymentDueW1;

                case 2:
                    return DunningType.PaymentDueW2;

                default:
                    return DunningType.PaymentDueW3;
            }
        }

        private static DunningType PaymentAgreementMissedOver2BiWeeklyPayments(IPaymentAgreementWithData foundPaymentAgreement)
        {
            switch (foundPaymentAgreement.NumberofPaymentsMissed)
            {
                case 0:
                    return DunningType.PaymentDueB0;

                case 1:
                    return DunningType.PaymentDueB1;

                case 2:
                    return DunningType.PaymentDueB2;

                default:
                    return DunningType.PaymentDueB3;
            }
        }

        private static DunningType PaymentAgreementMissedOver2SemiMonthlyPayments(IPaymentAgreementWithData foundPaymentAgreement)
        {
            switch (foundPaymentAgreement.NumberofPaymentsMissed)
            {
                case 0:
                    return DunningType.PaymentDueSM0;

                case 1:
                    return DunningType.PaymentDueSM1;

                case 2:
                    return DunningType.PaymentDueSM2;

                default:
                    return DunningType.PaymentDueSM3;
            }
        }

        private static DunningType PaymentAgreementMissedOver2MonthlyPayments(IPaymentAgreementWithData foundPaymentAgreement)
        {
            switch (foundPaymentAgreement.NumberofPaymentsMissed)
            {
                case 0:
                    return DunningType.PaymentDueM0;

                case 1:
                    return DunningType.PaymentDueM1;

                case 2:
                    return DunningType.PaymentDueM2;

                default:
                    return DunningType.PaymentDueM3;
            }
        }

        private DunningType LastPaymentDunningMessage(BillingStatement billingStatement)
        {
            // A missing last payment date (MinValue or earlier) skips the last-payment rules
            // entirely.
            if (billingStatement.LastPayDate <= DateTime.MinValue)
            {
                return DunningType.NoMessage;
            }

            // Ranges are checked in increasing age and the first match wins. A pay date exactly 30
            // days back matches 0-30, not 31-60. Because the bounds are whole days from a date
            // with a time part, a date between day 30 and day 31 matches no range and gives
            // NoMessage.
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

            return DunningType.NoMessage;
        }

        private static bool IsLastPayDateOver90(BillingStatement billingStatement)
        {
            // Inclusive bound, so a payment exactly 90 days back matches both 61-90 and this test.
            // The 61-90 check runs first and takes it.
            return billingStatement.LastPayDate <= billingStatement.ReportDate.AddDays(-90);
        }

        private DunningType GetDunningType0To30(BillingStatement billingStatement)
        {
            if (!IsLastPayment0_30(billingStatement))
            {
                return DunningType.NoMessage;
            }

            return DunningType.DL0to30;
        }

        /// <summary>
        /// Each last-payment tier steps down to a younger message when its own text is missing or
        /// its balance is empty. This way an older payment still yields the nearest available
        /// reminder.
        /// </summary>
        private DunningType GetDunningType31To60(BillingStatement billingStatement)
        {
            if (IsLastPayment30_60(billingStatement))
            {
                return DunningType.DL31to60;
            }

            if (IsLastPayment0_30(billingStatement))
            {
                return DunningType.DL0to30;
            }

            return DunningType.NoMessage;
        }

        private DunningType GetDunningType61To90(BillingStatement billingStatement)
        {
            if (IsLastPayment60_90(billingStatement))
            {
                return DunningType.DL61to90;
            }

            if (IsLastPayment30_60(billingStatement))
            {
                return DunningType.DL31to60;
            }

            if (IsLastPayment0_30(billingStatement))
            {
                return DunningType.DL0to30;
            }

            return DunningType.NoMessage;
        }

        private DunningType GetDunningTypeOver90(BillingStatement billingStatement)
        {
            if (IsLastPaymentOver90(billingStatement))
            {
                return DunningType.DLOver90;
            }

            if (IsLastPayment60_90(billingStatement))
            {
                return DunningType.DL61to90;
            }

            if (IsLastPayment30_60(billingStatement))
            {
                return DunningType.DL31to60;
            }

            if (IsLastPayment0_30(billingStatement))
            {
                return DunningType.DL0to30;
            }

            return DunningType.NoMessage;
        }

        /// <summary>
        /// Both bounds are inclusive and measured back from ReportDate. For example, with a report
        /// date of 1 March, startDays 31 and endDays 60 accept pay dates from 31 Dec to 29 Jan.
        /// </summary>
        private bool IsLastPayDateBetween(int startDays, int endDays, BillingStatement statement)
        {
            return statement.LastPayDate <= statement.ReportDate.AddDays(-startDays)
                   && statement.LastPayDate >= statement.ReportDate.AddDays(-endDays);
        }

        private bool IsLastPaymentOver90(BillingStatement statement)
        {
            return dunningMessageDao.DunningMessageExists(DunningType.DLOver90)
                   && statement.BalanceOver90Days > 0;
        }

        private bool IsLastPayment60_90(BillingStatement statement)
        {
            // A message for a given age also applies when only an older bucket holds balance. Each
            // check therefore includes every older bucket.
            return dunningMessageDao.DunningMessageExists(DunningType.DL61to90)
                   && (statement.Balance61to90Days > 0 || statement.BalanceOver90Days > 0);
        }

        private bool IsLastPayment30_60(BillingStatement statement)
        {
            return dunningMessageDao.DunningMessageExists(DunningType.DL31to60)
                   && (statement.Balance31to60Days > 0 || statement.Balance61to90Days > 0 ||
                       statement.BalanceOver90Days > 0);
        }

        private bool IsLastPayment0_30(BillingStatement statement)
        {
            // Needs any positive balance at all, not only a 0-30 balance.
            return dunningMessageDao.DunningMessageExists(DunningType.DL0to30)
                   && (statement.Balance0to30Days > 0 || statement.Balance31to60Days > 0 ||
                       statement.Balance61to90Days > 0 || statement.BalanceOver90Days > 0);
        }
    }
}
