/*
 * Builds and runs one SQL query that returns a row for each guarantor patient in the requested
 * last-name range. Balance forward, four aging buckets, statement credit and debit, and claim
 * counts are already summed by the database. FindStatements assembles the text from helpers that
 * each return a CASE expression, and each expression is wrapped in SUM inside the derived table
 * aging_table, grouped by fullproclog.guarid. A second derived table, aging_table_bf, reads
 * initial-balance rows and spreads their amounts over the buckets, and the outer SELECT adds both
 * tables together. The helpers share only the date strings and condition fragments built at the
 * top of FindStatements.
 */
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Pelnero.BillingStatements.Entities.Requests;
using System;
using System.Collections.Generic;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public partial class BillingStatementsDao
    {
        /// <summary>
        /// Optional filters start as empty strings, so when a check is off, concatenating them into
        /// the WHERE changes nothing.
        /// </summary>
        private static List<MyStatement> FindStatements(BillingStatementsRequest billingStatementsRequest, IConnection connectionParam)
        {
            var providerRangeClause = string.Empty;
            var billingRangeClause = string.Empty;
            var lastbillingdateClause = string.Empty;

            // The two Load overloads reach this point with null when their caller gives no
            // connection, and a new one then comes from Manager.
            IConnection connection = connectionParam ?? new Manager().CreateConnection();

            // Both dates are formatted as yyyy-MM-dd, which drops any time of day, and are inlined
            // as quoted literals into every date condition below.
            string balanceForwardDate = billingStatementsRequest.BalanceForwardDate.ToString("yyyy-MM-dd");
            string reportDate = billingStatementsRequest.ReportDate.Date.ToString("yyyy-MM-dd");
            string startLastName = billingStatementsRequest.StartLastName;
            string endLastName = billingStatementsRequest.EndLastName;

            // The provider bounds use positional ? markers. Their values are appended to
            // queryParameters only under this same DoProviderCheck test, which keeps the number of
            // markers and values equal.
            if (billingStatementsRequest.DoProviderCheck)
            {
                providerRangeClause =
                    " AND patient.provid1 >= ?"
                    + "  AND patient.provid1 <= ?";
            }

            // Billing codes are formatted straight into the SQL text rather than bound, and both
            // bounds are inclusive.
            if (billingStatementsRequest.DoBillingCheck)
            {
                billingRangeClause =
                    string.Format(" AND aging.billingType >= {0} ", billingStatementsRequest.BillingCodeStart)
                    + string.Format(" AND aging.billingType <= {0}", billingStatementsRequest.BillingCodeEnd);
            }

            // A TransactionsEndDate left at DateTime.MinValue counts as unset, so no
            // last-billing-date filter is added. When the filter is added, a guarantor whose
            // aging.lastbillingdate is NULL fails the <= comparison and drops out.
            if (billingStatementsRequest.PrintIfNoBillHasBeenSent
                && billingStatementsRequest.TransactionsEndDate > DateTime.MinValue)
            {
                lastbillingdateClause = " AND aging.lastbillingdate <= '"
                    + billingStatementsRequest.TransactionsEndDate.ToString("yyyy-MM-dd") + "' ";
            }

            // These fragments set the aging windows relative to the report date R. The 0-30 bucket
            // covers R-30 through R, 31-60 covers R-60 through R-31, 61-90 covers R-90 through
            // R-61, and over 90 covers R-91 and earlier. For example, a row dated 45 days before R
            // matches only the 31-60 pair, and a row 91 days before R matches only the over-90
            // fragment.
            string ProcDateIsIncludedInReport = "procdate <= '" + reportDate  + "'";
            string ProcDateInTheLast30Days = "procdate >= DATEADD(DAY, -30, '" + reportDate + "')";
            string ProcDateIsOlderThan31DaysAgo = "procdate <= DATEADD(DAY, -31, '" + reportDate  + "')";
            string ProcDateIsNewerThan60DaysAgo = "procdate >= DATEADD(DAY, -60, '" + reportDate + "')";
            string ProcDateIsOlderThan61DaysAgo = "procdate <= DATEADD(DAY, -61, '" + reportDate + "')";
            string ProcDateIsNewerThan90DaysAgo = "procdate >= DATEADD(DAY, -90, '" + reportDate + "')";
            string ProcDateIsOlderThan91DaysAgo = "procdate <= DATEADD(DAY, -91, '" + reportDate + "')";
            // An offsetting adjustment is a row whose surfm equals SPECIAL_ADJ. The aging sums
            // admit non-positive amounts only from such rows, and TotalCredit leaves out
            // adjustment-class rows that have it.
            string AnOffsettingAdjustment = "surfm = " + SPECIAL_ADJ;
            string NotAnOffsettingAdjustment = "surfm != " + SPECIAL_ADJ;

            // Each patient with isGuar = 1 and a status other than 4 joins its family's aggregates
            // through patient.famid. The bucket columns add the aging_table_bf share to the
            // aging_table sum through the Calculate properties. Inside aging_table, the claim
            // joins make primaryClaim columns such as partialPaidFlag available to the CASE
            // expressions. aging_table_bf is not grouped and gives one row per matching
            // fullproclog row, and its literal proclogorder 1 equals Order.InitialBalance. The
            // last-name range is inclusive and compared in lower case on both sides.
            var SQL =
                "SELECT patid, " +
                "       patguid, " +
                "       titleflag, " +
                "       title, " +
                "       lastname, " +
                "       firstname, " +
                "       mi, " +
                "       birthdate, " +
                "       chartnum, " +
                "       emailaddr, " +
                "       street1, " +
                "       street2, " +
                "       city, " +
                "       state, " +
                "       zipcode, " +
                "       phone, " +
                "       pager, " +
                "       lastvisitdate, " +
                "       " + CalculateBalanceForward + " balanceforward, " +
                "       " + CalculateAging0To30 + " aging0to30, " +
                "       " + CalculateAging31To60 + " aging31to60, " +
                "       " + CalculateAging61To90 + " aging61to90, " +
                "       " + CalculateAgingOver90 + " agingOver90, " +
                "        aging.lastpaydate, " +
                "        aging.lastpayamt, " +
                "        aging.billingpref, " +
                "        aging.phonetextconsent, " +
                "        aging.lastbillingdate, " +
                "        patient.priminsuredid, " +
                "        patient.provid1, " +
                "        total, " +
                "        credit, " +
                "        debit, " +
                "        statementCredit, " +
                "        statementDebit," +
                "        partiallyPaidClaims," +
                "        totalPendingClaims" +
                "  FROM admin.patient" +
                " LEFT JOIN " +
                "     (SELECT " +
                "         SUM(" + TotalAllButBalanceForward(ProcDateIsIncludedInReport, billingStatementsRequest) + ") total, " +
                "         SUM(" + TotalCredit(ProcDateIsIncludedInReport, NotAnOffsettingAdjustment) + ") credit, " +
                "         SUM(" + TotalDebit(ProcDateIsIncludedInReport) + ") debit, " +
                "         SUM(" + TotalStatementCredit(billingStatementsRequest,ProcDateIsIncludedInReport, balanceForwardDate, reportDate) + ") statementCredit, " +
                "         SUM(" + TotalStatementDebit(billingStatementsRequest,ProcDateIsIncludedInReport, balanceForwardDate, reportDate) + ") statementDebit, " +
                "         SUM(" + TotalBalanceForward(balanceForwardDate) + ") bf, " +
                "         SUM(" + CheckForClaimsBeforeBalanceForward(balanceForwardDate, reportDate, billingStatementsRequest.ItemizeProcWithClaimPending) + ") bf_claim, " +
                "         SUM(" + TotalAging0To30(ProcDateIsIncludedInReport, ProcDateInTheLast30Days, AnOffsettingAdjustment, billingStatementsRequest) + ") aging0to30, " +
                "         SUM(" + TotalAging31To60(ProcDateIsOlderThan31DaysAgo, ProcDateIsNewerThan60DaysAgo, AnOffsettingAdjustment, billingStatementsRequest) + ") aging31to60, " +
                "         SUM(" + TotalAging61To90(ProcDateIsOlderThan61DaysAgo, ProcDateIsNewerThan90DaysAgo, AnOffsettingAdjustment, billingStatementsRequest) + ") aging61to90, " +
                "         SUM(" + TotalAgingOver90(ProcDateIsOlderThan91DaysAgo, AnOffsettingAdjustment, billingStatementsRequest) + ") agingOver90, " +
                "         SUM(" + GetPartiallyPaidClaims(billingStatementsRequest.SkipAccountsWithClaimPending, balanceForwardDate, reportDate) + ") partiallyPaidClaims, " +
                "         SUM(" + GetPendingClaims(billingStatementsRequest.SkipAccountsWithClaimPending, balanceForwardDate, reportDate) + ") totalPendingClaims, " +
                "         SUM(" + GetItemizedOffsettingAdjustments(billingStatementsRequest,ProcDateIsIncludedInReport,balanceForwardDate) + ") itemizedOffsettingAdjustmentsAmount," +
                "          fullproclog.guarid" +
                "      FROM admin.fullproclog" +
                "      LEFT JOIN admin.claim primaryClaim ON primaryClaim.claimid = fullproclog.claimid" +
                "      LEFT JOIN admin.claim secondaryClaim ON primaryClaim.primclaimid = secondaryClaim.claimid" +
                "      GROUP BY fullproclog.guarid) aging_table ON aging_table.guarid = patient.famid " +
                "LEFT JOIN " +
                "     (SELECT "
                + GetAgingBalanceForward0To30(ProcDateIsIncludedInReport, ProcDateInTheLast30Days) + " aging0to30bf,"
                + GetAgingBalanceForward31To60(ProcDateIsIncludedInReport, ProcDateIsOlderThan31DaysAgo, ProcDateInTheLast30Days, ProcDateIsNewerThan60DaysAgo) + " aging31to60bf,"
                + GetAgingBalanceForward61To90(ProcDateIsIncludedInReport, ProcDateIsOlderThan31DaysAgo, ProcDateInTheLast30Days, ProcDateIsOlderThan61DaysAgo, ProcDateIsNewerThan60DaysAgo, ProcDateIsNewerThan90DaysAgo) + " aging61to90bf,"
                + GetAgingBalanceForwardOver90(ProcDateIsIncludedInReport, ProcDateIsOlderThan31DaysAgo, ProcDateInTheLast30Days, ProcDateIsOlderThan61DaysAgo, ProcDateIsNewerThan60DaysAgo, ProcDateIsOlderThan91DaysAgo, ProcDateIsNewerThan90DaysAgo) + " agingOver90bf, " +
                "          amt initial_bf,  " +
                "          fullproclog.guarid" +
                "     FROM admin.fullproclog "
                + string.Format("   WHERE chartstatus = {0:D} ", EChartStatus.Financial) +
                "        AND proclogclass = 0 " +
                "        AND proclogorder = 1) aging_table_bf ON aging_table_bf.guarid = patient.famid " +
                "LEFT JOIN admin.address ON patient.addrid = address.addrid " +
                "LEFT JOIN admin.aging ON patient.famid = aging.guarid " +
                "WHERE LOWER(lastname) >= LOWER(?) " +
                "     AND LOWER(lastname) <= LOWER(?) " +
                string.Format("    AND isGuar = {0} ", 1) +
                string.Format("    AND status <> {0} ", 4) +
                GetGuarantorIdListIfApplicable(billingStatementsRequest) +
                providerRangeClause +
                billingRangeClause +
                lastbillingdateClause +
                "ORDER BY lastname, firstname, mi";


            // The SQL uses positional ? markers, so values must be listed in the order the markers
            // appear: the two last-name bounds in the WHERE come before the provider clause. The
            // guarantor, billing and last-billing-date clauses contain no markers, so they do not
            // shift positions. A null ProviderStart or ProviderEnd is sent as an empty string.
            var queryParameters = new List<SPParamTuple>() { new SPParamTuple("@startLastName", startLastName), new SPParamTuple("@endLastName", endLastName) };
            if (billingStatementsRequest.DoProviderCheck)
            {
                queryParameters.Add(new SPParamTuple("@providerStart", billingStatementsRequest.ProviderStart ?? string.Empty));
                queryParameters.Add(new SPParamTuple("@providerEnd", billingStatementsRequest.ProviderEnd ?? string.Empty));
            }
            // The result rows come back as MyStatement objects in the ORDER BY order of last name,
            // first name and middle initial.
            var statements = connection.ExecuteSQLQuerySelect<MyStatement>(SQL, queryParameters.ToArray());
            return statements;
        }

        /// <summary>
        /// Only a ListOfGuarantorsBillingStatementRequest narrows the query to given ids, and every
        /// other request type gets an empty clause. For example, guarantors 12, 40 and 7 give " AND
        /// aging_table.guarid IN (12, 40, 7)". The test is on aging_table.guarid, so a guarantor
        /// with no fullproclog rows has NULL there and is excluded.
        /// </summary>
        private static string GetGuarantorIdListIfApplicable(BillingStatementsRequest billingStatementsRequest)
        {
            if (!(billingStatementsRequest is ListOfGuarantorsBillingStatementRequest))
            {
                return string.Empty;
            }

            var guarantors = ((ListOfGuarantorsBillingStatementRequest)billingStatementsRequest).Guarantors;

            return string.Format("    AND aging_table.guarid IN ({0})", GetCommaSeparatedList(guarantors));
        }

        /// <summary>
        /// The integer ids are joined with ", " and inlined into the SQL text, and the object
        /// result is consumed by string.Format.
        /// </summary>
        private static object GetCommaSeparatedList(List<int> listOfGuarantorIds)
        {
            return string.Join(", ", listOfGuarantorIds);
        }

        /// <summary>
        /// Sums the amounts that go into the balance forward for financial rows dated after the
        /// balance forward date and on or before the report date. A row qualifies if it is
        /// special-adjustment class. When IsItemizeAllocAdjEnabled is false, an adjustment-class
        /// row also qualifies if its proclogorder is one of the prepay ids or its surfm is 1. The
        /// flag is inlined as the bool.ToString text, so '{0}' = 'False' holds exactly when the C#
        /// value is false. Statement credit and debit skip special-adjustment rows, so these
        /// amounts appear in the balance forward instead.
        /// </summary>
        private static string GetItemizedOffsettingAdjustments(BillingStatementsRequest request, string ProcDateIsIncludedInReport, string balanceForwardDate)
        {
            return
                "CASE " +
                "    WHEN " + ProcDateIsIncludedInReport +
                "        AND procdate > '" + balanceForwardDate + "' " +
                string.Format("       AND (chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("       AND (('{0}' = 'False' AND proclogclass = {1:D} ",
                    request.IsItemizeAllocAdjEnabled, EProcLogClass.Adjustment) +
                string.Format("           AND (proclogorder IN ({0},{1}) OR surfm = 1)) ",
                    request.PrePayCreditAdjId, request.PrePayDebitAdjId) +
                string.Format("       OR proclogclass = {0:D})) ", EProcLogClass.SpecialAdjustment) +
                "    THEN amt " +
                "    ELSE 0 END ";
        }

        /// <summary>
        /// With SkipAccountsWithClaimPending off, the constant 0 makes both claim counts sum to 0,
        /// so AllClaimsPartiallyPaid comes out true. With it on, each row counts 1 when
        /// primaryClaim.partialPaidFlag is positive and the AddCheckClaims condition also holds.
        /// </summary>
        private static string GetPartiallyPaidClaims(bool skipAccountsWithClaimPending, string balanceForwardDate, string reportDate)
        {
            if (!skipAccountsWithClaimPending)
            {
                return "0";
            }

            return
                "CASE " +
                "    WHEN (primaryClaim.partialPaidFlag > 0 " +
                BillingStatementsSqlUtilityFunctions.AddCheckClaims("AND", true, balanceForwardDate, reportDate) +
                "        ) " +
                "    THEN 1 " +
                "    ELSE 0 END ";
        }

        /// <summary>
        /// Counts 1 for each row the AddCheckClaims condition accepts, built with the same dates
        /// and a true flag as the partial-paid count but without the flag test. For example, 3 such
        /// rows with 3 of them partially paid gives equal counts and AllClaimsPartiallyPaid true,
        /// while 2 partially paid gives false.
        /// </summary>
        private static string GetPendingClaims(bool skipAccountsWithClaimPending, string balanceForwardDate, string reportDate)
        {
            if (!skipAccountsWithClaimPending)
            {
                return "0";
            }

            return
                "CASE " +
                "    WHEN " + BillingStatementsSqlUtilityFunctions.AddCheckClaims(string.Empty, true, balanceForwardDate, reportDate) +
                "   THEN 1 " +
                "    ELSE 0 END ";
        }

        /// <summary>
        /// Four amount columns of an initial-balance row are spread over the buckets by the row's
        /// age, and each column moves one bucket older as the row ages. A row 10 days old puts
        /// amtpriminspaid in 0-30, amtsecinspaid in 31-60, materialcost in 61-90 and labexpense
        /// here. A row 45 days old gives 31-60 amtpriminspaid, 61-90 amtsecinspaid, and here
        /// materialcost plus labexpense. A row 100 days old puts all four here. Rows dated after
        /// the report date, or with amt &lt;= 0, give 0 in every bucket.
        /// </summary>
        private static string GetAgingBalanceForwardOver90(string procInReportDateRange, string procDateMoreThan31DaysAgo, string procDateInLast30Days, string procDateMoreThan61DaysAgo, string procDateLessThan60DaysAgo, string procDateMoreThan91DaysAgo, string procDateLessThan90DaysAgo)
        {
            return
                " CASE " +
                "      WHEN amt > 0 " +
                "           AND " + procInReportDateRange +
                "           AND " + procDateInLast30Days +
                " THEN labexpense " +
                "      ELSE CASE " +
                "               WHEN amt > 0 " +
                "                    AND " + procDateMoreThan31DaysAgo +
                "                    AND " + procDateLessThan60DaysAgo +
                " THEN materialcost + labexpense" +
                "               ELSE CASE " +
                "                        WHEN amt > 0 " +
                "                             AND " + procDateMoreThan61DaysAgo +
                "                             AND " + procDateLessThan90DaysAgo +
                " THEN amtsecinspaid + materialcost + labexpense " +
                "                        ELSE CASE " +
                "                                 WHEN amt > 0 " +
                "                                      AND " + procDateMoreThan91DaysAgo +
                " THEN amtpriminspaid + amtsecinspaid +  materialcost + labexpense " +
                "                                 ELSE 0" +
                "                             END " +
                "                    END" +
                "           END" +
                "  END";
        }

        /// <summary>
        /// The 61-90 share is materialcost within 30 days, amtsecinspaid at 31-60 days, and
        /// amtpriminspaid at 61-90 days. Beyond 90 days it is 0, because those columns have all
        /// moved to the over-90 share.
        /// </summary>
        private static string GetAgingBalanceForward61To90(string procInReportDateRange, string procDateMoreThan31DaysAgo, string procDateInLast30Days, string procDateMoreThan61DaysAgo, string procDateLessThan60DaysAgo, string procDateLessThan90DaysAgo)
        {
            return
                " CASE " +
                "      WHEN amt > 0 " +
                "           AND " + procInReportDateRange +
                "           AND " + procDateInLast30Days +
                " THEN materialcost " +
                "      ELSE CASE " +
                "               WHEN amt > 0 " +
                "                    AND " + procDateMoreThan31DaysAgo +
                "                    AND " + procDateLessThan60DaysAgo +
                " THEN amtsecinspaid " +
                "               ELSE CASE " +
                "                        WHEN amt > 0 " +
                "                             AND " + procDateMoreThan61DaysAgo +
                "                             AND " + procDateLessThan90DaysAgo +
                " THEN amtpriminspaid" +
                "                        ELSE 0" +
                "                    END " +
                "           END" +
                "  END";
        }

        /// <summary>
        /// The 31-60 share is amtsecinspaid within 30 days and amtpriminspaid at 31-60 days,
        /// otherwise 0. A row dated after the report date fails both the first branch's range test
        /// and the second branch's 31-day test.
        /// </summary>
        private static string GetAgingBalanceForward31To60(string procInReportDateRange, string procDateMoreThan31DaysAgo, string procDateInLast30Days, string procDateLessThan60DaysAgo)
        {
            return
                " CASE " +
                "      WHEN amt > 0 " +
                "           AND " + procInReportDateRange +
                "           AND " + procDateInLast30Days +
                " THEN amtsecinspaid " +
                "      ELSE CASE " +
                "               WHEN amt > 0 " +
                "                    AND " + procDateMoreThan31DaysAgo +
                "                    AND " + procDateLessThan60DaysAgo +
                " THEN amtpriminspaid" +
                "               ELSE 0" +
                "           END " +
                "  END ";
        }

        /// <summary>
        /// Only amtpriminspaid lands here, and only while the row is dated within the last 30 days
        /// up to the report date.
        /// </summary>
        private static string GetAgingBalanceForward0To30(string procInReportDateRange, string procDateInLast30Days)
        {
            return
                " CASE " +
                "       WHEN amt > 0 " +
                "            AND " + procInReportDateRange +
                "            AND " + procDateInLast30Days +
                " THEN amtpriminspaid" +
                "       ELSE 0 " +
                " END ";
        }

        /// <summary>
        /// IFNULL covers a guarantor with no initial-balance row, which gets NULL from the
        /// aging_table_bf LEFT JOIN. The aging_table side is added as it is, so a guarantor with no
        /// fullproclog rows gets NULL for the bucket.
        /// </summary>
        private static string CalculateAgingOver90 => "IFNULL(aging_table_bf.agingOver90bf, 0) + " + "aging_table.agingOver90 ";

        private static string CalculateAging61To90 => "IFNULL(aging_table_bf.aging61to90bf, 0) + " + "aging_table.aging61to90 ";

        private static string CalculateAging31To60 => "IFNULL(aging_table_bf.aging31to60bf, 0) + " + "aging_table.aging31to60 ";

        private static string CalculateAging0To30 => "IFNULL(aging_table_bf.aging0to30bf, 0) + " + "aging_table.aging0to30 ";

        /// <summary>
        /// Missing values count as 0. For example, bf 200, bf_claim 50, initial_bf 30 and itemized
        /// adjustments of -10 give 170.
        /// </summary>
        private static string CalculateBalanceForward => "IFNULL(bf, 0) - IFNULL(bf_claim, 0) + IFNULL(initial_bf, 0) + IFNULL(itemizedOffsettingAdjustmentsAmount, 0) ";

        /// <summary>
        /// Over-90 bucket. Positive amounts count from financial rows other than balance forward entries and from completed procedures.
        /// Zero or negative amounts count only when they are financial offsetting adjustments. The
        /// same rule is used for every ongoing bucket below.
        /// </summary>
        private static string TotalAgingOver90(string ProcDateIsOlderThan91DaysAgo, string AnOffsettingAdjustment, BillingStatementsRequest request)
        {
            // The cutoff is R-91, so a row 90 days old lands in 61-90 and a row 91 days old lands
            // here. No bucket checks the balance forward date, so rows dated before it still age.
            return
                "CASE " +
                string.Format("   WHEN ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("          AND proclogclass != {0:D}) ", EProcLogClass.BalanceForward) +
                string.Format("       OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "        AND amt > 0" +
                "        AND " + ProcDateIsOlderThan91DaysAgo + "  THEN amt " +
                "    ELSE CASE " +
                "              WHEN amt <= 0 " +
                "                 AND " + ProcDateIsOlderThan91DaysAgo + " " +
                string.Format("                AND chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("                AND proclogclass = {0:D} ", EProcLogClass.Adjustment) +
                "                AND " + AnOffsettingAdjustment + " THEN amt" +
                "              ELSE 0" +
                "          END " +
                "END ";
        }

        /// <summary>
        /// A row exactly 61 days old matches both bounds here, while one 60 days old falls into
        /// 31-60.
        /// </summary>
        private static string TotalAging61To90(string ProcDateIsOlderThan61DaysAgo, string ProcDateIsNewerThan90DaysAgo, string AnOffsettingAdjustment, BillingStatementsRequest request)
        {
            return
                "CASE " +
                string.Format("   WHEN ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("          AND proclogclass != {0:D}) ", EProcLogClass.BalanceForward) +
                string.Format("       OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "        AND amt > 0" +
                "        AND " + ProcDateIsOlderThan61DaysAgo +
                "        AND " + ProcDateIsNewerThan90DaysAgo + " THEN amt " +
                "    ELSE CASE " +
                "              WHEN amt <= 0 " +
                "                   AND " + ProcDateIsOlderThan61DaysAgo +
                "                   AND " + ProcDateIsNewerThan90DaysAgo + " " +
                string.Format("                  AND chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("                  AND proclogclass = {0:D} ", EProcLogClass.Adjustment) +
                "                  AND " + AnOffsettingAdjustment + " THEN amt" +
                "              ELSE 0" +
                "          END " +
                "END ";
        }

        /// <summary>
        /// The 31-day cutoff already keeps out rows dated after the report date, so this bucket
        /// needs no separate report-date test.
        /// </summary>
        private static string TotalAging31To60(string ProcDateIsOlderThan31DaysAgo, string ProcDateIsNewerThan60DaysAgo, string AnOffsettingAdjustment, BillingStatementsRequest request)
        {
            return
                "CASE " +
                string.Format("   WHEN ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("          AND proclogclass != {0:D}) ", EProcLogClass.BalanceForward) +
                string.Format("       OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "        AND amt > 0" +
                "        AND " + ProcDateIsOlderThan31DaysAgo +
                "        AND " + ProcDateIsNewerThan60DaysAgo + "  THEN amt " +
                "    ELSE CASE " +
                "              WHEN amt <= 0 " +
                "                 AND " + ProcDateIsOlderThan31DaysAgo +
                "                 AND " + ProcDateIsNewerThan60DaysAgo + " " +
                string.Format("                AND chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("                AND proclogclass = {0:D} ", EProcLogClass.Adjustment) +
                "                AND " + AnOffsettingAdjustment + " THEN amt" +
                "              ELSE 0" +
                "          END " +
                "END ";
        }

        /// <summary>
        /// This bucket needs the explicit report-date test, because the last-30-days fragment alone
        /// would also admit rows dated after the report date.
        /// </summary>
        private static string TotalAging0To30(string ProcDateIsIncludedInReport, string ProcDateInTheLast30Days, string AnOffsettingAdjustment, BillingStatementsRequest request)
        {
            return
                "CASE " +
                string.Format("   WHEN ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("          AND proclogclass != {0:D}) ", EProcLogClass.BalanceForward) +
                string.Format("       OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "        AND amt > 0" +
                "        AND " + ProcDateIsIncludedInReport +
                "        AND " + ProcDateInTheLast30Days + "  THEN amt " +
                "    ELSE CASE " +
                "              WHEN amt <= 0 " +
                "                   AND " + ProcDateIsIncludedInReport +
                "                   AND " + ProcDateInTheLast30Days + " " +
                string.Format("                  AND chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("                  AND proclogclass = {0:D} ", EProcLogClass.Adjustment) +
                "                  AND " + AnOffsettingAdjustment + " THEN amt" +
                "              ELSE 0" +
                "          END " +
                "END ";
        }

        /// <summary>
        /// Everything on or before the balance forward date, financial rows other than balance forward entries, or completed procedures, positive
        /// or negative.
        /// </summary>
        private static string TotalBalanceForward(string balanceForwardDate)
        {
            // There is no lower date bound, so this sums qualifying rows from the start of the log
            // up to the balance forward date. With itemizing on, CalculateBalanceForward subtracts
            // bf_claim from this sum.
            return
                "CASE " +
                "   WHEN (procdate <= '" + balanceForwardDate + "') " +
                string.Format("       AND ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("             AND proclogclass != {0:D}) ", EProcLogClass.BalanceForward) +
                string.Format("            OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "                 THEN amt" +
                "    ELSE 0 END ";
        }

        /// <summary>
        /// Sums positive rows dated after the balance forward date and on or before the report
        /// date. Completed rows count, and so do financial rows that are neither balance-forward
        /// nor special-adjustment class and not matched by the AddAdjustmentCheck condition, which
        /// the " AND NOT " prefix negates. The clause AddCheckClaims builds from
        /// ItemizeProcWithClaimPending is OR-ed with the date window, so rows it accepts count even
        /// outside that window. CheckForClaimsBeforeBalanceForward mirrors this on the balance
        /// forward side.
        /// </summary>
        private static string TotalStatementDebit(BillingStatementsRequest request, string ProcDateIsIncludedInReport, string balanceForwardDate, string reportDate)
        {
            return
                "CASE " +
                string.Format("   WHEN ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("          AND (proclogclass != {0:D} ", EProcLogClass.BalanceForward) +
                string.Format("               AND proclogclass != {0:D}) ", EProcLogClass.SpecialAdjustment) +
                BillingStatementsSqlUtilityFunctions.AddAdjustmentCheck(" AND NOT ", request.IsItemizeAllocAdjEnabled, request.PrePayCreditAdjId, request.PrePayDebitAdjId) +
                "         ) " +
                string.Format("          OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "        AND amt > 0" +
                "        AND ((" + ProcDateIsIncludedInReport +
                "              AND procdate > '" + balanceForwardDate + "') " +
                BillingStatementsSqlUtilityFunctions.AddCheckClaims("OR", request.ItemizeProcWithClaimPending, balanceForwardDate, reportDate) +
                "            )" +
                "         THEN amt" +
                "    ELSE 0 END ";
        }


        /// <summary>
        /// Uses the same filter as TotalStatementDebit but takes amt &lt; 0, so a zero amount lands
        /// in neither sum.
        /// </summary>
        private static string TotalStatementCredit(BillingStatementsRequest request, string ProcDateIsIncludedInReport, string balanceForwardDate, string reportDate)
        {
            return
                "CASE " +
                string.Format("   WHEN ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("          AND proclogclass != {0:D} ", EProcLogClass.BalanceForward) +
                string.Format("          AND proclogclass != {0:D} ", EProcLogClass.SpecialAdjustment) +
                BillingStatementsSqlUtilityFunctions.AddAdjustmentCheck(" AND NOT ", request.IsItemizeAllocAdjEnabled, request.PrePayCreditAdjId, request.PrePayDebitAdjId) +
                "           ) " +
                string.Format("          OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "         AND amt < 0" +
                "         AND ((" + ProcDateIsIncludedInReport +
                "               AND procdate > '" + balanceForwardDate + "') " +
                BillingStatementsSqlUtilityFunctions.AddCheckClaims("OR", request.ItemizeProcWithClaimPending, balanceForwardDate, reportDate) +
                "             )" +
                "         THEN amt" +
                "    ELSE 0 END ";
        }

        /// <summary>
        /// A financial row is left out only when it is balance-forward class and also has
        /// proclogorder equal to Order.BalanceForward, which is 0. A balance-forward class row with
        /// order 1 still counts.
        /// </summary>
        private static string TotalDebit(string ProcDateIsIncludedInReport)
        {
            return
                "CASE " +
                "    WHEN " + ProcDateIsIncludedInReport + " " +
                string.Format("       AND ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("             AND (proclogclass != {0:D} ", EProcLogClass.BalanceForward) +
                string.Format("                  OR proclogorder != {0:D})) ",
                    (int)Order.BalanceForward) +
                string.Format("            OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "        AND amt > 0 " +
                "            THEN amt" +
                "    ELSE 0 END ";
        }

        /// <summary>
        /// Extends TotalDebit's filter by leaving out adjustment-class rows that are offsetting
        /// adjustments, and takes only negative amounts. TotalAllButBalanceForward keeps those
        /// adjustments, so total can differ from credit plus debit. For example, debit 100, credit
        /// -40 and an offsetting adjustment of -15 give a total of 45.
        /// </summary>
        private static string TotalCredit(string ProcDateIsIncludedInReport, string NotAnOffsettingAdjustment)
        {
            return
                "CASE " +
                "    WHEN " + ProcDateIsIncludedInReport + " " +
                string.Format("       AND ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("             AND ((proclogclass != {0:D} ", EProcLogClass.BalanceForward) +
                string.Format("                   OR proclogorder != {0:D}) ", (int)Order.BalanceForward) +
                string.Format("                  AND (proclogclass != {0:D} ", EProcLogClass.Adjustment) +
                "                       OR " + NotAnOffsettingAdjustment + "))) " +
                string.Format("            OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "        AND amt < 0 " +
                "            THEN amt" +
                "    ELSE 0 END ";
        }

        /// <summary>
        /// Net of every row through the report date except balance forward debit rows. Completed procedures
        /// still count.
        /// </summary>
        private static string TotalAllButBalanceForward(string ProcDateIsIncludedInReport, BillingStatementsRequest request)
        {
            // Uses the same row filter as TotalDebit but accepts amounts of any sign.
            return
                "CASE " +
                "    WHEN " + ProcDateIsIncludedInReport + " " +
                string.Format("       AND ((chartstatus = {0:D} ", EChartStatus.Financial) +
                string.Format("             AND (proclogclass != {0:D} ", EProcLogClass.BalanceForward) +
                string.Format("                  OR proclogorder != {0:D})) ", (int)Order.BalanceForward) +
                string.Format("            OR chartstatus = {0:D}) ", EChartStatus.Completed) +
                "        THEN amt" +
                "    ELSE 0 END ";
        }

        /// <summary>
        /// With itemizing off, the constant 0 makes bf_claim zero. With it on, this sums amounts
        /// dated on or before the balance forward date that also pass the AddCheckClaims condition,
        /// and CalculateBalanceForward subtracts that sum from bf.
        /// </summary>
        private static string CheckForClaimsBeforeBalanceForward(string balanceForwardDate, string reportDate, bool itemizeProceduresWithClaimPending)
        {
            if (!itemizeProceduresWithClaimPending)
            {
                return "0";
            }

            return
                "CASE " +
                 "   WHEN (procdate <= '" + balanceForwardDate + "' " +
                 BillingStatementsSqlUtilityFunctions.AddCheckClaims("AND", true, balanceForwardDate, reportDate) +
                 "        ) " +
                 "    THEN amt" +
                 "    ELSE 0 END ";
        }
    }
}
