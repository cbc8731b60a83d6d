/*
 * Maps rows of the referral analysis query onto typed properties, and builds the ad hoc WHERE text
 * and its positional argument array for that query. Each filter builder unpacks the report options
 * and adjustment ids. It then asks BuildReferralAnalysisFilter for SQL with '?' placeholders and
 * BuildReferralAnalysisParams for the values, and returns both as a pair. The two builders differ
 * only in whether the transaction conditions use the linked-transaction aliases. Placeholders are
 * positional, so the string and the array must add their items in the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common.Helpers;
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Rallato.Common.Referral;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Report.ReferralAnalysis.Models;
using Rallato.POAssist.Repository;

namespace Report.ReferralAnalysis.Data
{
    /// <summary>
    /// The attribute names SelectReferralQuery, the static method below, which returns the base SQL
    /// text stored in the project resources.
    /// </summary>
    [DynamicQueryStatement("SelectReferralQuery")]
    public class ReferralAnalysisPersistent : Persistent
    {
        #region Filters

        /// <summary>
        /// These keys tie each ad hoc filter builder below to its attribute: one filters on the
        /// transaction, the other on the linked transaction.
        /// </summary>
        public const string TransactionsFilterKey = "TransactionsFilterKey";
        public const string LinkedTransactionsFilterKey = "LinkedTransactionsFilterKey";

        #endregion

        public static string SelectReferralQuery()
        {
            return Properties.Resources.SelectReferral;
        }

        #region Mapped Results

        [ColumnMapping("LastName")]
        public string LastName { get; set; }

        [ColumnMapping("FirstName")]
        public string FirstName { get; set; }

        [ColumnMapping("MiddleName")]
        public string MiddleName { get; set; }

        [ColumnMapping("Title")]
        public string Title { get; set; }

        [ColumnMapping("Id")]
        public int Id { get; set; }

        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        [ColumnMapping("TransactionId")]
        public int TransactionId { get; set; }

        [ColumnMapping("LinkedTransactionId")]
        public int LinkedTransactionId { get; set; }

        [ColumnMapping("TransactionAmount")]
        public decimal TransactionAmount { get; set; }

        [ColumnMapping("LinkedTransactionAmount")]
        public decimal LinkedTransactionAmount { get; set; }

        [ColumnMapping("ReferralType")]
        public EReferralType ReferralType { get; set; }

        [ColumnMapping("PatientReferralStatus")]
        public EPatientStatus PatientReferralStatus { get; set; }

        #endregion

        #region Ad Hoc Filter

        [AdHocFilterBuilder(TransactionsFilterKey)]
        public static Tuple<string, object[]> TransactionFilterBuilder(object[] @params)
        {
            // A null or wrongly typed first element leaves options null, and the builder then
            // throws on its first property read. Adjustments may be null as long as production
            // adjustments are excluded, because they are only read inside that branch.
            var options = @params[0] as ReportOptionsData;
            var adjustments = @params[1] as IEnumerable<int>;

            return new Tuple<string, object[]>(BuildReferralAnalysisFilter(options, false, adjustments),
                                               BuildReferralAnalysisParams(options, adjustments));
        }

        [AdHocFilterBuilder(LinkedTransactionsFilterKey)]
        public static Tuple<string, object[]> LinkedTransactionFilterBuilder(object[] @params)
        {
            var options = @params[0] as ReportOptionsData;
            var adjustments = @params[1] as IEnumerable<int>;

            // This matches the transaction builder except that isLinked is true. The argument
            // array is the same because only the aliases change, not the placeholders.
            return new Tuple<string, object[]>(BuildReferralAnalysisFilter(options, true, adjustments),
                                               BuildReferralAnalysisParams(options, adjustments));
        }

        private static string BuildReferralAnalysisFilter(ReportOptionsData options, bool isLinked, IEnumerable<int> adjustments)
        {
            var sb = new StringBuilder();
            // The date range and action type come first, matching the first three arguments. The
            // open parenthesis starts the referral-source group, which the leading ") AND (" of
            // BuildTransactionPart closes.
            sb.Append("ra.RefActDate >= ? AND ra.RefActDate <= ? AND ra.RefActsType = ? AND (");

            // The source conditions chain with OR. Traced, patient with non-person gives
            // 'ra.RefByType = ? OR (ra.RefByType = ? AND (r.NonPersonFlag = ? ) ) ', and
            // non-person with person gives 'ra.RefByType = ? AND (r.NonPersonFlag = ? OR
            // r.NonPersonFlag = ?) '. The placeholders line up with ByPatient, then ByOther, then
            // the flag values.
            sb.AppendIf(options.IsByReferralPatientIncluded, "ra.RefByType = ? ");

            if (options.IsByReferralNonPersonIncluded)
            {
                sb.AppendIf(options.IsByReferralPatientIncluded, "OR (");

                sb.Append("ra.RefByType = ? AND (r.NonPersonFlag = ? ");

                // Without the person source, the flag parenthesis closes here. With it, the person
                // branch below closes the parenthesis after adding its OR.
                sb.AppendIf(!options.IsByReferralPersonIncluded, ") ");

                sb.AppendIf(!options.IsByReferralPersonIncluded && options.IsByReferralPatientIncluded, ") ");
            }

            if (options.IsByReferralPersonIncluded)
            {
                sb.AppendIf(options.IsByReferralPatientIncluded && options.IsByReferralNonPersonIncluded, "OR r.NonPersonFlag = ?)) ");
                // The other two sources select which of these four lines applies. The person flag
                // either extends an open non-person group or starts its own RefByType test.
                sb.AppendIf(!options.IsByReferralPatientIncluded && !options.IsByReferralNonPersonIncluded, "ra.RefByType = ? AND (r.NonPersonFlag = ?) ");
                sb.AppendIf(!options.IsByReferralPatientIncluded && options.IsByReferralNonPersonIncluded, "OR r.NonPersonFlag = ?) ");
                sb.AppendIf(options.IsByReferralPatientIncluded && !options.IsByReferralNonPersonIncluded, "OR (ra.RefByType = ? AND (r.NonPersonFlag = ?)) ");
            }

            sb.Append(BuildTransactionPart(options, isLinked, adjustments));

            sb.Append("))");

            return sb.ToString();
        }

        private static string BuildTransactionPart(ReportOptionsData options, bool isLinked, IEnumerable<int> adjustments)
        {
            var sb = new StringBuilder();

            // With isLinked the prefix goes in front of the alias, so 't.ProcDate' becomes
            // 'lt.ProcDate' and 'd.DefId' becomes 'ld.DefId'.
            var dateColumn = "t." + (options.UseProcedureDate ? "ProcDate" : "CreateDate");
            var tablePrefix = isLinked ? "l" : String.Empty;

            // The end time comes before the start time here, which is why the argument array adds
            // TransactionEndTime first.
            sb.Append(") AND (" + tablePrefix + dateColumn + " <= ? AND " + tablePrefix + dateColumn + " >= ? AND (" + tablePrefix + "t.ChartStatus = ? ");

            if (options.IsProductionAdjustmentIncluded)
            {
                sb.Append("OR (" + tablePrefix + "t.ChartStatus = ? AND (" + tablePrefix + "t.ProcLogClass = ? OR " + tablePrefix + "t.ProcLogCLass = ? OR " + tablePrefix + "t.ProcLogClass = ? ");
                // Each adjustment id gets its own placeholder. For example, ids {5, 9} give 'IN
                // (?,?)' and add 5 and 9 as arguments. With no ids, the descriptions are matched
                // against the LIKE pattern '+%' instead.
                sb.Append(adjustments.Any() ? "AND " + tablePrefix + "d.DefId IN " + "(" + String.Join(",", adjustments.Select(p => "?")) + ")" : "AND " + tablePrefix + "d.Descript LIKE ?");
                sb.Append("))");
            }

            return sb.ToString();
        }

        private static object[] BuildReferralAnalysisParams(ReportOptionsData options, IEnumerable<int> adjustments)
        {
            // ArrayList lets dates, enums, booleans, ints and the pattern string share one array,
            // kept in placeholder order.
            var parameters = new ArrayList
            {
                options.ReferralStartTime,
                options.ReferralEndTime,
                EProviderReferralType.By
            };

            if (options.IsByReferralPatientIncluded)
            {
                parameters.Add(EReferralType.ByPatient);
            }

            // The Dr/other type is added once for both non-person and person sources, then the flag
            // values: true for non-person, false for person, matching the shared RefByType
            // placeholder.
            if (options.IsByReferralNonPersonIncluded || options.IsByReferralPersonIncluded)
            {
                parameters.Add(EReferralType.ByOther);

                if (options.IsByReferralNonPersonIncluded)
                {
                    parameters.Add(true);
                }

                if (options.IsByReferralPersonIncluded)
                {
                    parameters.Add(false);
                }
            }

            // The transaction arguments follow the referral ones, with the end time before the
            // start time to match the '<= ? AND >= ?' text.
            parameters.Add(options.TransactionEndTime);
            parameters.Add(options.TransactionStartTime);
            parameters.Add(EChartStatus.Completed);

            // The arguments here are the financial chart status, then the three log classes, then
            // either every adjustment id or the single pattern. This mirrors the order of the OR
            // clause in BuildTransactionPart.
            if (options.IsProductionAdjustmentIncluded)
            {
                parameters.Add(EChartStatus.Financial);
                parameters.Add(EProcLogClass.FinanceCharge);
                parameters.Add(EProcLogClass.LateCharge);
                parameters.Add(EProcLogClass.Adjustment);

                if (adjustments.Any())
                {
                    parameters.AddRange(adjustments.ToList());
                }
                else
                {
                    parameters.Add("+%");
                }
            }

            // A second set of transaction arguments follows. It uses the same order and the same
            // adjustment branch, so the counts traced above also hold for this block.
            parameters.Add(options.TransactionEndTime);
            parameters.Add(options.TransactionStartTime);
            parameters.Add(EChartStatus.Completed);

            if (options.IsProductionAdjustmentIncluded)
            {
                parameters.Add(EChartStatus.Financial);
                parameters.Add(EProcLogClass.FinanceCharge);
                parameters.Add(EProcLogClass.LateCharge);
                parameters.Add(EProcLogClass.Adjustment);

                if (adjustments.Any())
                {
                    parameters.AddRange(adjustments.ToList());
                }
                else
                {
                    parameters.Add("+%");
                }
            }

            return parameters.ToArray();
        }

        #endregion
    }
}
