/*
 * Builds the filter and arguments for the insurance payment query, whose base SQL comes from
 * resources through the DynamicQueryStatement hook, and maps each result row onto typed
 * properties. BuildInsurancePaymentFilter and BuildInsurancePaymentParams read the same
 * ReportOptionsData flags and must stay in step. Each '?' in the filter is bound by position to
 * the value at the same index in the params array, so adding, removing or reordering a condition
 * in one needs the same change in the other.
 */
using System.Linq;
using System.Text;
using Rallato.Common.Claims;
using Rallato.Common.Helpers;
using Rallato.Common.PORep;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Report.InsurancePaymentSummary.Models;
using Report.InsurancePaymentSummary.Properties;

using ColumnMappingAttribute = Rallato.Persist.ColumnMappingAttribute;

namespace Report.InsurancePaymentSummary.Data
{
    [DynamicQueryStatement(nameof(SelectInsurancePaymentQuery))]
    public class InsurancePaymentPersistent : Rallato.Persist.Persistent
    {
        /// <summary>
        /// Named by the class attribute so the persistence layer can fetch the base SELECT text;
        /// the WHERE clause is built separately below.
        /// </summary>
        public static string SelectInsurancePaymentQuery()
        {
            return Resources.SelectInsurancePayment;
        }

        [ColumnMapping("Amount")]
        public decimal Amount { get; set; }

        [ColumnMapping("PartiallyPaid")]
        public bool PartiallyPaid { get; set; }

        [ColumnMapping("InsuranceName")]
        public string InsuranceName { get; set; }

        [ColumnMapping("InsuranceGroup")]
        public string InsuranceGroup { get; set; }

        [ColumnMapping("TotalBilled")]
        public decimal TotalBilled { get; set; }

        [ColumnMapping("DateSent")]
        public System.DateTime DateSent { get; set; }

        [ColumnMapping("ClaimId")]
        public int ClaimId { get; set; }

        [ColumnMapping("ProcedureDate")]
        public System.DateTime ProcedureDate { get; set; }

        [ColumnMapping("AuthStatus")]
        public Rallato.Common.Progress.EPreAuthStatus AuthStatus { get; set; }

        [ColumnMapping("SurfaceString")]
        public byte[] SurfaceString { get; set; }

        [ColumnMapping("CheckNumber")]
        public string CheckNumber { get; set; }

        [ColumnMapping("InsuranceId")]
        public int InsuranceId { get; set; }

        /// <summary>
        /// Emits placeholders only, never option values. For example, two billing types, three
        /// providers, both exclusions on and no carrier bounds give 2+2+3+1+1+1+1 = 11
        /// placeholders, matching the 11 values the params builder returns.
        /// </summary>
        public static string BuildInsurancePaymentFilter(ReportOptionsData options)
        {
            var filterBuilder = new StringBuilder();

            filterBuilder.Append("p.ChartStatus = 90 AND p.ProcLogClass = 3 AND p.ProcDate <= ? AND p.ProcDate >= ? ");

            // Keeps only entries dated on or after the claim's send date, and needs a strictly
            // later date when the amount is zero.
            filterBuilder.Append("AND ((p.ProcDate >= c.DateSent AND p.Amt != 0) OR (p.ProcDate > c.DateSent AND p.Amt = 0)) ");

            // One placeholder per selected item; the params builder adds the ids in the same
            // order.
            filterBuilder.Append("AND a.BillingType IN (" + string.Join(",", options.SelectedBillingTypes.Select((b) => "?")) + ") ");

            filterBuilder.Append("AND c.RenderProvId IN (" + string.Join(",", options.SelectedProviders.Select((p) => "?")) + ") ");

            filterBuilder.AppendIf(options.IsPartiallyPaidClaimsExcluded, "AND c.PartialPaidFlag != ? ");

            filterBuilder.AppendIf(options.IsSecondaryInsuranceExcluded, "AND c.InsType != ? ");

            filterBuilder.Append("AND i.InsFlag = ? ");

            if (!string.IsNullOrWhiteSpace(options.StartCarrier))
            {
                // The carrier key is 'InsCoName, GroupName' with stray leading or trailing ', '
                // trimmed. A row passes if its key is at least the alphabetically first carrier
                // key starting with StartCarrier, or at least the typed text itself.
                filterBuilder.Append("AND (TRIM(', ' FROM CONCAT(CONCAT(TRIM(i.InsCoName), ', '), i.GroupName)) >= ");
                filterBuilder.Append("(SELECT TOP 1 InsStartRange FROM (SELECT TRIM(', ' FROM CONCAT(CONCAT(TRIM(i1.InsCoName), ', '), i1.GroupName)) as InsStartRange FROM admin.InsCarrier as i1) ");
                filterBuilder.Append("as t1 WHERE t1.InsStartRange LIKE ? ORDER BY t1.InsStartRange ASC) ");
                filterBuilder.Append("OR TRIM(', ' FROM CONCAT(CONCAT(TRIM(i.InsCoName), ', '), i.GroupName)) >= ?) ");
            }
            if (!string.IsNullOrWhiteSpace(options.EndCarrier))
            {
                // Mirrors the start bound with the last matching key, so typing 'Ab' still
                // includes 'Ab Co, G1', which sorts after plain 'Ab'.
                filterBuilder.Append("AND (TRIM(', ' FROM CONCAT(CONCAT(TRIM(i.InsCoName), ', '), i.GroupName)) <= ");
                filterBuilder.Append("(SELECT TOP 1 InsEndRange FROM (SELECT TRIM(', ' FROM CONCAT(CONCAT(TRIM(i2.InsCoName), ', '), i2.GroupName)) as InsEndRange FROM admin.InsCarrier as i2) ");
                filterBuilder.Append("as t2 WHERE t2.InsEndRange LIKE ? ORDER BY t2.InsEndRange DESC) ");
                filterBuilder.Append("OR TRIM(', ' FROM CONCAT(CONCAT(TRIM(i.InsCoName), ', '), i.GroupName)) <= ?) ");
            }

            // Keeps a claim only when its earliest entry, judged by the same rules, falls on or
            // after DateStart.
            filterBuilder.Append("AND ? <= (SELECT MIN(p2.ProcDate) FROM admin.FullProcLog as p2 ");
            filterBuilder.Append("WHERE p2.ClaimId = c.ClaimId AND p2.ChartStatus = 90 AND p2.ProcLogClass = 3 AND ");
            filterBuilder.Append("((p2.ProcDate >= c.DateSent AND p2.Amt != 0) OR (p2.ProcDate > c.DateSent AND p2.Amt = 0)))");

            return filterBuilder.ToString();
        }

        public static object[] BuildInsurancePaymentParams(ReportOptionsData options)
        {
            // DateEnd comes first because the filter tests ProcDate <= ? before ProcDate >= ?.
            var paramList = new System.Collections.ArrayList { options.DateEnd, options.DateStart };

            paramList.AddRange(options.SelectedBillingTypes.Select((b) => b.Id).ToList());
            paramList.AddRange(options.SelectedProviders.Select((p) => p.Id).ToList());

            if (options.IsPartiallyPaidClaimsExcluded)
            {
                paramList.Add(1);
            }
            if (options.IsSecondaryInsuranceExcluded)
            {
                paramList.Add(options.UseDentalInsurancePlan ? EClaimInsType.PrimaryDentalClaim : EClaimInsType.PrimaryMedicalClaim);
            }

            // Added in every case, matching the unconditional InsFlag placeholder.
            paramList.Add(options.UseDentalInsurancePlan ? EInsCarrierFlag.Dental : EInsCarrierFlag.Medical);

            if (!string.IsNullOrWhiteSpace(options.StartCarrier))
            {
                // The LIKE prefix goes before the plain value, matching the subquery that precedes
                // the direct comparison.
                paramList.Add(options.StartCarrier + "%");
                paramList.Add(options.StartCarrier);
            }
            if (!string.IsNullOrWhiteSpace(options.EndCarrier))
            {
                paramList.Add(options.EndCarrier + "%");
                paramList.Add(options.EndCarrier);
            }

            // Last value, bound to the closing MIN subquery placeholder.
            paramList.Add(options.DateStart);

            return paramList.ToArray();
        }
    }
}
