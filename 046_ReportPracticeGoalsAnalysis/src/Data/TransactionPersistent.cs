/*
 * Maps rows of the SelectTransaction resource query to entry date, procedure date, amount and
 * provider, and builds the ad-hoc WHERE clause with its positional parameters from the report
 * options. The clause uses ? placeholders, so BuildTransactionFilter and BuildTransactionParams
 * must emit placeholders and values in the same order. Changing one without the other shifts every
 * later value onto the wrong column.
 */
using Rallato.POAssist.Repository;
using Rallato.Persist;
using Rallato.Persist.Attributes;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Report.PracticeGoalsAnalysis.Models;
using System;
using System.Linq;
using System.Text;
using TransactionPersistent = Report.PracticeGoalsAnalysis.Data.TransactionPersistent;

namespace Report.PracticeGoalsAnalysis.Data
{
    /// <summary>
    /// The statement text is read at run time from the named static method, which returns the
    /// project resource.
    /// </summary>
    [DynamicQueryStatement(nameof(SelectTransactionQuery))]
    public class TransactionPersistent : Persistent
    {
        public const string ProviderTransactionsFilterKey = nameof(ProviderTransactionsFilterKey);

        public static string SelectTransactionQuery() => Properties.Resources.SelectTransaction;

        [ColumnMapping(nameof(EntryDate))]
        public DateTime EntryDate { get; set; }

        [ColumnMapping(nameof(ProcedureDate))]
        public DateTime ProcedureDate { get; set; }

        [ColumnMapping(nameof(Amount))]
        public decimal Amount { get; set; }

        [ColumnMapping(nameof(Provider))]
        public string Provider { get; set; }

        [AdHocFilterBuilder(ProviderTransactionsFilterKey)]
        public static Tuple<string, object[]> ProviderGoalsFilterBuilder(object[] @params)
        {
            var data = @params[0] as ReportOptionsData;

            var where = BuildTransactionFilter(data);
            var filterParams = BuildTransactionParams(data);

            return new Tuple<string, object[]>(where, filterParams);
        }

        private static string BuildTransactionFilter(ReportOptionsData options)
        {
            var sb = new StringBuilder();

            // One placeholder per selected provider, e.g. three providers give t.ProvId IN
            // (?,?,?).
            sb.Append($"t.ProvId IN ({string.Join(",", options.SelectedProviders.Select(p => "?"))}) ");
            var transDate = $"t.{(options.UseProcedureDate ? "ProcDate" : "CreateDate")}";
            // The upper bound comes first, so RangeEnd is added to the parameters before
            // RangeStart; both bounds are inclusive.
            sb.Append($"AND {transDate} <= ? AND {transDate} >= ? ");

            sb.Append("AND (t.ChartStatus = ?");
            if (options.IsProductionAdjustmentsIncluded)
            {
                sb.Append(" OR (t.ChartStatus = ? AND (t.ProcLogClass = ? OR t.ProcLogClass = ? ");
                sb.Append("OR t.ProcLogClass = ? ");

                // With no adjustments chosen, a single LIKE placeholder is used; otherwise there
                // is one DefId placeholder per adjustment. Alias d must exist in the query this
                // clause joins.
                sb.Append(options.Adjustments.Count == 0 ? "AND d.Descript LIKE ?" : $"AND d.DefId IN ({string.Join(",", options.Adjustments.Select(p => "?"))})");

                sb.Append("))");
            }

            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Example with two providers, adjustments included and three chosen: two provider ids,
        /// RangeEnd, RangeStart, Completed, Financial, three log classes and three ids give 12
        /// values for 12 placeholders; with adjustments excluded there are 5.
        /// </summary>
        private static object[] BuildTransactionParams(ReportOptionsData options)
        {
            var pList = new System.Collections.ArrayList();

            pList.AddRange(options.SelectedProviders);
            pList.Add((object)options.RangeEnd);
            pList.Add((object)options.RangeStart);
            pList.Add((object)Rallato.Common.Progress.EChartStatus.Completed);

            if (options.IsProductionAdjustmentsIncluded)
            {
                pList.Add((object)Rallato.Common.Progress.EChartStatus.Financial); 
                pList.Add((object)Rallato.Common.Progress.EProcLogClass.FinanceCharge);
                pList.Add((object)Rallato.Common.Progress.EProcLogClass.LateCharge);
                pList.Add((object)Rallato.Common.Progress.EProcLogClass.Adjustment);
                if (options.Adjustments.Count == 0)
                {
                    pList.Add((object)"+%");
                }
                else
                {
                    pList.AddRange(options.Adjustments);
                }
            }

            return pList.ToArray();
        }
    }
}
