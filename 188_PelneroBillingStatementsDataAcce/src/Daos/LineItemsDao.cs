/*
 * Loads the itemized rows of one guarantor's billing statement and turns them into LineItem
 * entities. BuildLineItems builds a single SQL SELECT out of helper methods that each return a SQL
 * fragment. These cover the CASE expressions for patient id, description, insurance flag and
 * payment flag, the date window, the chart-status exclusions, an adjustment filter and an ORDER BY
 * chosen by sort type. ConvertToLineItems then maps each row, cleaning and prefixing its
 * description through BuildDescription and GetInsuranceIndicator. The request's flags only shape
 * the SQL text, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Requests;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class LineItemsDao : ILineItemsDao
    {
        public List<LineItem> Load(LoadLineItemsRequest loadLineItemsRequest)
        {
            // A null connection makes BuildLineItems create its own connection for the query.
            return Load(loadLineItemsRequest, null);
        }

        public List<LineItem> Load(LoadLineItemsRequest loadLineItemsRequest, IConnection connection)
        {
            // The request is checked before anything else, so a null request fails before any
            // connection is created or any SQL is built.
            if (loadLineItemsRequest == null)
            {
                throw new ArgumentNullException("loadLineItemsRequest");
            }
            var myLineItems = BuildLineItems(loadLineItemsRequest, connection);

            return ConvertToLineItems(myLineItems);
        }

        /// <summary>
        /// Copies each row into a LineItem. PatientName receives only the first name, and the raw
        /// description is replaced by the cleaned, flagged text from BuildDescription.
        /// </summary>
        private List<LineItem> ConvertToLineItems(List<MyLineItem> myLineItems)
        {
            var lineItems = new List<LineItem>();

            foreach (var myLineItem in myLineItems)
            {
                var lineItem = new LineItem
                {
                    PatientId = myLineItem.PatientId,
                    Date = myLineItem.ProcDate,
                    Description = BuildDescription(myLineItem.Description, myLineItem.InsuranceBilledFlag),
                    InsuranceBilledFlag = myLineItem.InsuranceBilledFlag,
                    TotalAmount = myLineItem.Amount,
                    PatientName = myLineItem.FirstName,
                    IsPaymentType = myLineItem.IsPaymentType
                };
                lineItems.Add(lineItem);
            }
            return lineItems;
        }

        /// <summary>
        /// Example: "#Adult prophy\tcleaning" with flag 1 loses its leading '#', then the tab, and
        /// becomes "*Adult prophycleaning". A null or blank description becomes "missing
        /// description" and gets no insurance prefix.
        /// </summary>
        private string BuildDescription(string description, int insuranceBilledFlag)
        {
            if (string.IsNullOrWhiteSpace(description))
            {
                return "missing description";
            }
            // Only one leading non-alphanumeric character is removed, so "##x" becomes "#x". A
            // lone "#" becomes empty, and the result is then just the indicator.
            if (!char.IsLetterOrDigit(description[0]))
            {
                description = description.Substring(1);
            }

            char tab = '\u0009';
            
            // The text is trimmed before tabs are removed, so a tab between words is deleted
            // rather than turned into a space.
            var noTabsInDescription = (description.Trim().Replace(tab.ToString(), ""));
            
            // The 45-character cap applies to the text after cleaning. The one-character indicator
            // is added in front of it, so the result can be 46 characters long.
            return GetInsuranceIndicator(insuranceBilledFlag) + noTabsInDescription.Substring(0, Math.Min(noTabsInDescription.Length, 45));
        }

        /// <summary>
        /// The flag values come from the insurancebilledflag CASE in the query. A value of 1 gives
        /// "*", 2 gives "+", and 0 or any other value gives no prefix.
        /// </summary>
        private string GetInsuranceIndicator(int insuranceBilledFlag)
        {
            if (insuranceBilledFlag == 1)
            {
                return "*";
            }
            else if (insuranceBilledFlag == 2)
            {
                return "+";
            }
            return "";
        }


        /// <summary>
        /// Returns a correlated subquery that reads the procedure code text of the current
        /// fullproclog row. The two flags choose the prefixes: both flags give "PROV:CODE:text",
        /// the ADA flag alone gives "CODE:text", the provider flag alone gives "PROV:text", and
        /// neither gives the bare text. The provider id and ADA code are trimmed.
        /// </summary>
        private static string InsertADAAndOrProviderId(bool insertADAinDescription, bool insertProviderIdInDescription)
        {
            if (insertADAinDescription && insertProviderIdInDescription)
            {
                return "(SELECT " +
                       "CONCAT(CONCAT(CONCAT(TRIM(fullproclog.provid),':'),CONCAT(TRIM(proccode.adacode),':')),proccode.descript) " +
                    "FROM admin.proccode " +
                    "WHERE fullproclog.proccodeid = proccode.proccodeid) ";
            }
            else if (insertADAinDescription)
            {
                return "(SELECT CONCAT(CONCAT(TRIM(proccode.adacode), ':'), proccode.descript) " +
                    "FROM admin.proccode " +
                    "WHERE fullproclog.proccodeid = proccode.proccodeid) ";
            }
            else if (insertProviderIdInDescription)
            {
                return "(SELECT CONCAT(CONCAT(TRIM(fullproclog.provid),':'),proccode.descript) " +
                    "FROM admin.proccode " +
                    "WHERE fullproclog.proccodeid = proccode.proccodeid) ";
            }
            else
            { 
                return "(SELECT proccode.descript " +
                    "FROM admin.proccode " +
                    "WHERE fullproclog.proccodeid = proccode.proccodeid) ";
            }
        }

        /// <summary>
        /// Builds and runs the statement query. The returned rows still need ConvertToLineItems to
        /// become entities.
        /// </summary>
        private List<MyLineItem> BuildLineItems(
            LoadLineItemsRequest lineItemRequest,
            IConnection connectionParam)
        {
            var connection = connectionParam;
            if (connectionParam == null)
            {
                connection = new Manager().CreateConnection();
            }
            // Both bounds are formatted as yyyy-MM-dd text and compared with procdate as quoted
            // literals. A time of day on the balance forward date is dropped by the format.
            string balanceForwardDate = lineItemRequest.BillingStatement.BalanceForwardDate.ToString("yyyy-MM-dd");
            string reportDate = lineItemRequest.BillingStatement.ReportDate.Date.ToString("yyyy-MM-dd");
            int guarId = lineItemRequest.BillingStatement.PatientId;

            // In the WHERE clause, the date window can be widened by the claim-pending branch and
            // is then narrowed by guarantor, log class and chart status. The chart-status list
            // removes every status except Financial and Completed, and the two NOT(...) tests then
            // also drop Financial rows of class Procedure and BalanceForward. The patient join
            // uses the same GetPatientId expression as the selected patid, so firstname follows
            // that column.
            string query =
                        "SELECT " +
                            " procdate, " +
                            " amt, " +
                            " chartstatus, " +
                            " proclogclass, " +
                            " fullproclog.proccodeid, " +
                            " patient.firstname, " +
                            " " + GetPatientId() + " patid, " +
                            " " + GetDescription(lineItemRequest) + " descript, " +
                            " " + GetInsuranceBilledFlag() + " insurancebilledflag, " +
                            " " + GetIsPaymentType() + " ispaymenttype " +
                            "FROM admin.fullproclog " +
                        "LEFT JOIN admin.claim primaryClaim " +
                            "on fullproclog.claimid = primaryClaim.claimid " +
                        "LEFT JOIN admin.claim secondaryClaim " +
                            "ON primaryClaim.primclaimid = secondaryClaim.claimid " +
                        "LEFT JOIN admin.proccode " +
                            "on fullproclog.proccodeid = proccode.proccodeid " +
                        "LEFT JOIN admin.patient " +
                            "ON " + GetPatientId() + " = patient.patid " +
                        "WHERE " +
                        "(" +
                        // Does not include balance forward date
                        // Selects Procedures between balance forward date and report date.
                        "(procdate > '" + balanceForwardDate + "' " +
                        "AND procdate <= '" + reportDate + "') " +
                        // Pull procedures with not claims already billed with balance from outside
                        // this statement. 
                        IfShouldItemizeProceduresWithClaimPending(lineItemRequest.LoadInsuranceItems,
                            balanceForwardDate, reportDate) +
                        ") " +
                    string.Format(
                        "AND fullproclog.guarid = {0} ",
                        guarId) +
                        // Do not show completed 
                        string.Format(
                        "AND NOT(chartstatus = {0:D} ",
                        EChartStatus.Financial) +
                        string.Format(
                        "        AND proclogclass = {0:D}) ", EProcLogClass.Procedure) +
                        // Do not Show Complete fee transfers
                        string.Format(
                        "AND NOT(chartstatus = {0:D} ",
                        EChartStatus.Financial) +
                        string.Format(
                        "        AND proclogclass = {0:D}) ", EProcLogClass.BalanceForward) +

                        // Always exclude additional record types
                        "AND NOT(chartstatus IN (" + GetChartStatusValuesToExclude() + "))" +

                        IfShouldItemizeAllocationAdjustments(lineItemRequest) +
                        GetOrderBy(lineItemRequest);


            // Runs the assembled text without parameters, so every value has already been written
            // into the SQL string.
            return connection.ExecuteSQLQuerySelect<MyLineItem>(query);
        }

        /// <summary>
        /// When insurance items are requested, this adds an OR branch for procedures dated on or
        /// before the balance forward date. Those rows are further limited by whatever text
        /// BillingStatementsSqlUtilityFunctions.AddCheckClaims returns, which is called with " AND
        /// " as its first argument. Without the request flag the date window is the only date
        /// condition.
        /// </summary>
        private static string IfShouldItemizeProceduresWithClaimPending(bool loadInsuranceItems, string balanceForwardDate, string reportDate)
        {
            if (loadInsuranceItems)
            {
                return     "OR (procdate <= '" + balanceForwardDate + "' " +
                                 BillingStatementsSqlUtilityFunctions.AddCheckClaims(
                                 " AND ",
                                 loadInsuranceItems,
                                 balanceForwardDate,
                                 reportDate) +
                                 ")";
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Builds a comma list of every EChartStatus value except Financial and Completed. Any value
        /// added to the enum later is excluded automatically.
        /// </summary>
        private static string GetChartStatusValuesToExclude()
        {
            // Separators are added only before the second and later values, so the list has no
            // leading or trailing comma. For example, if the remaining members had values 3 and 4,
            // the text would be "3, 4".
            var chartStatusValuesToExclude = new StringBuilder();

            foreach (EChartStatus chartStatus in Enum.GetValues(typeof(EChartStatus)))
            {
                if (EChartStatus.Financial.Equals(chartStatus) || EChartStatus.Completed.Equals(chartStatus))
                {
                    continue;
                }
                if (chartStatusValuesToExclude.Length > 0)
                {
                    chartStatusValuesToExclude.Append(", ");
                }
                // {0:D} writes each enum member as its number to match the numeric chartstatus
                // column.
                chartStatusValuesToExclude.Append(string.Format("{0:D}", chartStatus));
            }

            return chartStatusValuesToExclude.ToString();
        }

        /// <summary>
        /// Passes " AND NOT " along with the itemize flag and the two prepay adjustment ids. The
        /// returned fragment is appended directly after the chart-status exclusion.
        /// </summary>
        private static string IfShouldItemizeAllocationAdjustments(LoadLineItemsRequest lineItemRequest)
        {
            return BillingStatementsSqlUtilityFunctions.AddAdjustmentCheck(
                        " AND NOT ",
                        lineItemRequest.IsItemizeAllocationAdjustmentsBillingStatementsEnabled,
                        lineItemRequest.PrePayCreditAdjustmentId,
                        lineItemRequest.PrePayDebitAdjustmentId);
        }

        /// <summary>
        /// Chooses the ORDER BY for the request's sort type, with any type other than Date falling
        /// back to the name order. Rows whose claimid is 0 take the fixed ELSE value in the CASE,
        /// so rows without a claim group together instead of mixing with claimed rows.
        /// fullproclog.procid is the last tie-breaker in both orders.
        /// </summary>
        private static string GetOrderBy(LoadLineItemsRequest lineItemRequest)
        {
            if (lineItemRequest.SortByType == SortByType.Date)
            {

                // In the date order, rows are grouped by day first, then by patient, then by
                // claim.
                return  "ORDER BY " +
                            "procdate, " +
                            "patid, " +
                            "CASE " +
                                "WHEN fullproclog.claimid <> 0 " +
                                     "THEN fullproclog.claimid " +
                                "ELSE 9999999999 " +
                            "END, " +
                            "fullproclog.procid ";
            }
            return  "ORDER BY " +
                        "patient.firstname, " +
                        "patid, " +
                        "CASE " +
                            "WHEN fullproclog.claimid <> 0 " +
                                 "THEN fullproclog.claimid " +
                            "ELSE 9999999999 " +
                        "END, " +   // Claim ID's are sequential and ascending so claims in one statement will be grouped together.
                        // Adding claims first ensures they are arranged alphabetically by patient first name followed by date
		                "procdate, "+
                        "fullproclog.procid ";
        }

        /// <summary>
        /// Returns 1 for Financial rows of class Payment or Insurance and 0 for all others. The
        /// value fills the bool IsPaymentType property.
        /// </summary>
        private static string GetIsPaymentType()
        {
            return  "CASE " +
                        string.Format(
                        "   WHEN chartstatus = {0:D} ",
                        EChartStatus.Financial) +
                        // in pelnero you can post a collected fee it comes in as payment, but 
                        // can also be collected using pay refund
                        string.Format(
                        "       AND (proclogclass = {0:D} ",
                        EProcLogClass.Payment) +
                        string.Format(
                        "       OR proclogclass = {0:D}) ",
                        EProcLogClass.Insurance) +
                        "           THEN 1 " +
                    "    ELSE 0 END ";
        }

        /// <summary>
        /// For Financial rows of class Payment, Adjustment or Insurance that have a nonzero
        /// proccodeid, that proccodeid column is used as the patient id. All other rows use
        /// fullproclog.patid. The expression appears in both the select list and the patient join.
        /// </summary>
        private static string GetPatientId()
        {
            return "CASE " +
                        string.Format(
                        "    WHEN chartstatus = {0:D} ",
                        EChartStatus.Financial) +
                        string.Format(
                        "        AND proclogclass IN ({0:D},{1:D},{2:D}) ",
                        EProcLogClass.Payment,
                        EProcLogClass.Adjustment,
                        EProcLogClass.Insurance) +
                        "         AND fullproclog.proccodeid <> 0 " +
                            "THEN fullproclog.proccodeid " +
                    "ELSE fullproclog.patid END ";
        }

        /// <summary>
        /// The result is 1 for dental claims, 2 for medical and 0 when there is no claim or the row
        /// is not a completed procedure. A completed procedure row whose claim is of another type gets NULL from the inner
        /// CASE.
        /// </summary>
        private static string GetInsuranceBilledFlag()
        {
            // In BuildDescription the flag becomes the description prefix, with 1 giving "*" and 2
            // giving "+". Both OR arms of each inner WHEN compare against the same enum value.
            return "CASE " +
                        "    WHEN fullproclog.claimid <> 0 " +
                        string.Format(
                        "       AND chartstatus = {0:D} ",
                        EChartStatus.Completed) +
                        "           THEN CASE " +
                                       string.Format(
                                       "                   WHEN primaryClaim.instype = {0:D}",
                                       EClaimInsType.PrimaryDentalClaim) +
                                       string.Format(
                                       "                       OR primaryClaim.instype = {0:D} ",
                                       EClaimInsType.PrimaryDentalClaim) +
                                            "THEN 1 " +
                                       "   ELSE CASE " +
                                            string.Format(
                                            "                            WHEN primaryClaim.instype = {0:D}",
                                            EClaimInsType.PrimaryMedicalClaim) +
                                            string.Format(
                                            "                                OR primaryClaim.instype = {0:D} ",
                                            EClaimInsType.PrimaryMedicalClaim) +
                                                    "THEN 2 " +
                                            "       END " +
                                "    END " +
                    "    ELSE 0 END ";
        }

        /// <summary>
        /// Financial rows get a description by log class: payment, adjustment, insurance payment,
        /// finance charge or late charge. Completed procedure rows take the procedure code text; anything else
        /// falls through to 'Not found'.
        /// </summary>
        private string GetDescription(LoadLineItemsRequest lineItemRequest)
        {
            // The CASE expressions are nested five levels deep for the financial classes. Payment
            // and Adjustment rows pass their EDefTypes number to AppendCheckNumberToDescription so
            // the matching definition table entry is read. The two request flags affect only the
            // Completed branch.
            return "CASE " +
                        string.Format(
                        "   WHEN chartstatus = {0:D} ",
                        EChartStatus.Financial) +
                             "THEN CASE " +
                                    string.Format(
                                    "           WHEN proclogclass = {0:D} ",
                                    EProcLogClass.Payment) +
                                         "THEN " + AppendCheckNumberToDescription((int)EDefTypes.Payment) +
                                    "      ELSE CASE " +
                                        string.Format(
                                        "                    WHEN proclogclass = {0:D} ",
                                        EProcLogClass.Adjustment) +
                                             "THEN " + AppendCheckNumberToDescription((int)EDefTypes.Adjustment) +
                                        "          ELSE CASE " +
                                            string.Format(
                                            "                             WHEN proclogclass = {0:D} ",
                                            EProcLogClass.Insurance) +
                                                 "THEN " + AppendInsuranceInformationToDescription() +
                                            "              ELSE CASE " +
                                                string.Format(
                                                "                                      WHEN proclogclass = {0:D} ",
                                                EProcLogClass.FinanceCharge) +
                                                     "THEN 'Finance Charge'" +
                                                "               ELSE CASE " +
                                                    string.Format(
                                                    "                                               WHEN proclogclass = {0:D} ",
                                                    EProcLogClass.LateCharge) +
                                                         "THEN 'Late Charge'" +
                                                    "            ELSE 'Not Found'" +
                                                "        END" +
                                            "    END" +
                                    "    END" +
                        "    END" +
                        "    END" +
                    "    ELSE CASE " +
                            string.Format(
                            "            WHEN chartstatus = {0:D} THEN ",
                            EChartStatus.Completed) +
                                InsertADAAndOrProviderId(lineItemRequest.ShowAdaCodeInDescription, lineItemRequest.ShowProviderIdInDescription) + 
                                // Order and Order Fin Transfers are proc logs with no proc code and will not join.
                                "             ELSE 'Not found'" +
                        "            END " +
                    "END";
        }
        /// <summary>
        /// Returns a correlated subquery on inscarrier keyed by primaryClaim.insid. A medical claim
        /// type gives "Medical Ins Pmt-(MM/DD/YYYY)-carrier name", and any other type gives the
        /// Dental wording. MAX reduces several matching carrier rows to one value, and no matching
        /// row yields NULL.
        /// </summary>
        private static string AppendInsuranceInformationToDescription()
        {
            return  "(SELECT MAX(" +
                                string.Format(
                                "    CASE WHEN(primaryClaim.instype = {0:D} ",
                                EClaimInsType.PrimaryMedicalClaim) +
                                string.Format(
                                "              OR primaryClaim.instype = {0:D}) ",
                                EClaimInsType.PrimaryMedicalClaim) +
                                "              THEN 'Medical Ins Pmt-(' + TO_CHAR(primaryClaim.dateofclaim, 'MM/DD/YYYY') + ')-' + inscarrier.insconame " +
                                "          ELSE 'Dental Ins Pmt-(' + TO_CHAR(primaryClaim.dateofclaim, 'MM/DD/YYYY') + ')-' + inscarrier.insconame " +
                                "     END) " +
                        " FROM admin.inscarrier " + 
                        " WHERE inscarrier.insid = primaryClaim.insid) ";
        }
        
        /// <summary>
        /// Looks up the definition text in admin.fulldef whose defid equals the row's proclogorder
        /// and whose deftype equals the given number. If checknum is an empty string, the trimmed
        /// text is used alone. A check number such as 1042 gives "text Ch # 1042".
        /// </summary>
        private static string AppendCheckNumberToDescription(int defType)
        {
            return  "(SELECT CASE " +
                            // Not all procedure logs will have checknums so to make sure they are readable we will see if they have them.
                            "            WHEN fullproclog.checknum = '' " +
                                "THEN TRIM(descript) " +
                            // If they do then we will append them to their corresponding definition below
                            "            ELSE TRIM(descript) + ' Ch # ' + fullproclog.checknum " +
                        "        END " +
                        " FROM admin.fulldef " +
                        string.Format(
                        "WHERE deftype = {0} ", defType) +
                        "      AND fullproclog.proclogorder = defid) ";
        }

    }

    /// <summary>
    /// Holds one row of the line item query, with ColumnMapping naming the result column for each
    /// property. The patid, descript, insurancebilledflag and ispaymenttype columns are computed by
    /// the CASE fragments rather than read directly.
    /// </summary>
    public class MyLineItem
    {
        [ColumnMapping("patid")]
        public int PatientId { get; set; }

        [ColumnMapping("amt")]
        public decimal Amount { get; set; }

        [ColumnMapping("procdate")]
        public DateTime ProcDate { get; set; }

        [ColumnMapping("descript")]
        public string Description { get; set; }

        [ColumnMapping("chartstatus")]
        public EChartStatus ChartStatus { get; set; }

        [ColumnMapping("firstname")]
        public string FirstName { get; set; }

        [ColumnMapping("proclogclass")]
        public int ProcLogClass { get; set; }

        [ColumnMapping("proccodeid")]
        public int ProcCodeId { get; set; }

        [ColumnMapping("insurancebilledflag")]
        public int InsuranceBilledFlag { get; set; }

        /// <summary>
        /// Filled from the 0 or 1 produced by GetIsPaymentType.
        /// </summary>
        [ColumnMapping("ispaymenttype")]
        public bool IsPaymentType { get; set; }
    }
}
