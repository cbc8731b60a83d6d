using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Requests;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Misc;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    /// <summary>
    /// The billing statement requests waiting in the report batch (admin.reports rows of the statements layout,
    /// not started), read from their DODA record as the Office's statement task writes it (262's
    /// BillingStatements.FillReportDodaRec): dates in the record's day numbers, money in cents, options as flags.
    /// </summary>
    public class BillingStatementsRequestDao : IBillingStatementsRequestDao
    {
        private const string StatementsLayout = "STMT%";
        private const string MailingLabelsLayout = "STMTLBL%";
        private const short NotStarted = 0;

        public List<BillingStatementsRequest> Load()
        {
            var connection = new Manager().CreateConnection();
            var records = connection.ExecuteSQLQuerySelect<ReportBasicRecord>(
                "SELECT rptid, rptstatus, rpttype, rptdate, rptname, descript, rptdata FROM admin.reports " +
                "WHERE UPPER(rptname) LIKE ? AND UPPER(rptname) NOT LIKE ? AND MOD(rptstatus, 16) = ? ORDER BY rptid",
                new SPParamTuple("@layout", StatementsLayout), new SPParamTuple("@labels", MailingLabelsLayout),
                new SPParamTuple("@status", NotStarted));
            return records.Select(ToRequest).ToList();
        }

        /// <summary>
        /// A request for the chosen guarantors: statements dated today, every balance, all ranges open.
        /// </summary>
        public ListOfGuarantorsBillingStatementRequest LoadRequestForListOfGuarantors(List<int> guarantorIds)
        {
            return new ListOfGuarantorsBillingStatementRequest
            {
                Guarantors = guarantorIds,
                StatementDate = DateTime.Today,
                ReportDate = DateTime.Today,
                BalanceForwardDate = DateTime.Today.AddMonths(-1),
                TransactionsEndDate = DateTime.Today,
                MinimumBalanceToBill = -999999.99m,
                StartLastName = string.Empty,
                EndLastName = "~",
                ProviderStart = string.Empty,
                ProviderEnd = "~",
                BillingCodeStart = 1,
                BillingCodeEnd = 99,
                PrintPracticeInfo = true,
                PrintAging = true,
                StatementFormat = StatementType.EStatement
            };
        }

        private static BillingStatementsRequest ToRequest(ReportBasicRecord record)
        {
            var doda = record.GetCopyOfDodaRec();
            var statementDate = ToDate(doda.Report_Date);
            return new BillingStatementsRequest
            {
                ReportId = record.Rptid,
                StatementDate = statementDate,
                ReportDate = statementDate,
                TransactionsEndDate = ToDate(doda.Date_End),
                BalanceForwardDate = ToDate(doda.Date_Start),
                StartGuarantorId = doda.Transactions_Start,
                EndGuarantorId = doda.Transactions_End,
                StartLastName = Text(doda.Pat_Idx2_Start),
                EndLastName = Text(doda.Pat_Idx2_End),
                StartName = Text(doda.Patient_Start),
                EndName = Text(doda.Patient_End),
                ProviderStart = Text(doda.Provider_Start),
                ProviderEnd = Text(doda.Provider_End),
                BillingCodeStart = doda.Bill_Code_Start,
                BillingCodeEnd = doda.Bill_Code_End,
                MinimumBalanceToBill = doda.Balance_Due_Start / 100m,
                PrintCreditBalances = doda.Balance_Due_End == 1,
                SkipAccountsWithClaimPending = doda.Min_Past_Due_Bal > 0,
                MinimumPatientPortion = doda.Min_Past_Due_Bal / 100m,
                IncludePartiallyPaid = doda.Min_Past_Due_Date == 1,
                PrintIfNoBillHasBeenSent = doda.Last_Visit_End != 0,
                OnlyAged = doda.Fin_Charge_Percent > 0,
                AgeCutOff = doda.Fin_Charge_Percent * 30,
                PrintDueDate = doda.Min_Fin_Charge > 0,
                NumberOfDays = doda.Min_Fin_Charge,
                SortType = doda.flag1 == 1 ? SortByType.PatientName : SortByType.Date,
                PrintInsuranceEstimate = doda.ASAP_Appointment == 1,
                PrintAgreedPaymentOrMinimumAmount = doda.Recall_Appointment == 1,
                PrintPracticeInfo = doda.Referral_Start == 1,
                PrintAging = doda.Referral_End == 1,
                AllowCreditCardPayment = doda.Med_Alerts_Start == 1,
                ItemizeProcWithClaimPending = doda.Med_Alerts_End == 1,
                ExcludeEstPatPortionForClaimsPending = doda.Missed_Appointment == 1,
                OnlyForPaymentAgreementsOrPlans = doda.AttachRpt == 1,
                StatementFormat = StatementType.EStatement
            };
        }

        private static DateTime ToDate(int day)
        {
            return day == 0 ? DateTime.Today : RALLATODateConverter.ToDateTime(day);
        }

        private static string Text(byte[] field)
        {
            if (field == null)
                return string.Empty;
            var length = Array.IndexOf(field, (byte)0);
            return System.Text.Encoding.Default.GetString(field, 0, length < 0 ? field.Length : length);
        }
    }
}
