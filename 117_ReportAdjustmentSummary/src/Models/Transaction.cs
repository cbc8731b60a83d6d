/*
 * Maps adjustment, finance charge and late charge transaction rows, and builds the parameterized
 * filter that selects them. The select text comes from the resource-backed query method. The
 * filter builder unpacks report options and a date range into SQL text and a parameter array whose
 * order must match the placeholders one by one. Finance and late charges get fixed descriptions in
 * place of the stored one.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.POAssist.Repository;
using Report.AdjustmentSummary.Properties;
using Report.Common.Calculators;
using Rallato.Common.Progress;

namespace Report.AdjustmentSummary.Models
{
    [DynamicQueryStatement(nameof(SelectAdjustmentsQuery))]
    public class Transaction : Persistent, IAdjustmentSummaryTransaction, ISummaryTransaction
    {
        /// <summary>
        /// The constant's value is its own name, so the attribute below registers the builder under
        /// exactly this key string.
        /// </summary>
        public const string AdjustmentsByProviderAndBillingTypeFilterKey = nameof(AdjustmentsByProviderAndBillingTypeFilterKey);
        private string _description;

        public static string SelectAdjustmentsQuery()
            => Resources.SelectTransactions;

        /// <summary>
        /// Transaction amount
        /// </summary>
        [ColumnMapping("Amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Transaction ProviderId
        /// </summary>
        [ColumnMapping("ProviderId")]
        public string ProviderId { get; set; }

        /// <summary>
        /// Transaction ProcedureClass
        /// </summary>
        [ColumnMapping("ProcedureClass")]
        public EProcLogClass ProcedureClass { get; set; }

        /// <summary>
        /// Transaction DefinitionId
        /// </summary>
        [ColumnMapping("DefinitionId")]
        public byte DefinitionId { get; set; }

        /// <summary>
        /// Transaction ProcedureDate
        /// </summary>
        [ColumnMapping("ProcedureDate")]
        public DateTime ProcedureDate { get; set; }

        /// <summary>
        /// Transaction EntryDate (CreationDate)
        /// </summary>
        [ColumnMapping("EntryDate")]
        public DateTime EntryDate { get; set; }

        /// <summary>
        /// Description for an adjustment
        /// </summary>
        [ColumnMapping("Description")]
        public string Description
        {
            // Reads through GetDescription, so finance and late charges report fixed text whatever
            // the column held.
            get => GetDescription();
            set => _description = value;
        }
        /// <summary>
        /// Is adjustment a charge here
        /// </summary>
        public bool IsChargeAdjustment
        {
            get
            {
                // Only adjustment rows qualify, and only when the description starts with a plus
                // sign. Description must be non-null for such rows.
                return ProcedureClass == EProcLogClass.Adjustment &&
                       Description.StartsWith("+", StringComparison.InvariantCulture);
            }
        }

        /// <summary>
        /// Is adjustment a finance or late charge 
        /// </summary>
        public bool IsFinanceOrLateCharge =>
            ProcedureClass == EProcLogClass.FinanceCharge ||
            ProcedureClass == EProcLogClass.LateCharge;

        [AdHocFilterBuilder(nameof(AdjustmentsByProviderAndBillingTypeFilterKey))]
        public static Tuple<string, object[]> AdjustmentsByProviderAndBillingTypeFilterBuilder(object[] @params)
        {
            // The arguments are positional: options, range start, range end. ElementAtOrDefault
            // gives null past the end, so a short array or a wrong type throws an
            // ArgumentException naming the index. A boxed DateTime unboxes through "as DateTime?".
            var options = @params.ElementAtOrDefault(0) as ReportOptionsData ??
                          throw new ArgumentException($"Element at index 0 need to be {nameof(ReportOptionsData)}");

            var rangeStart = @params.ElementAtOrDefault(1) as DateTime? ??
                             throw new ArgumentException($"Element at index 1 need to be {nameof(DateTime)} (Range start)");

            var rangeEnd = @params.ElementAtOrDefault(2) as DateTime? ??
                           throw new ArgumentException($"Element at index 2 need to be {nameof(DateTime)} (Range end)");

            return new Tuple<string, object[]>(
                BuildAdjustmentsByProviderAndBillingTypeFilter(options),
                BuildAdjustmentsByProviderAndBillingTypeFilterParams(options, rangeStart, rangeEnd));
        }

        private static string BuildAdjustmentsByProviderAndBillingTypeFilter(ReportOptionsData options)
        {
            var sb = new StringBuilder();
            // UseProcedureDate chooses whether the range applies to the procedure date column or
            // the creation date column.
            var dateBy = "t." + (options.UseProcedureDate ? "ProcDate" : "CreateDate");

            // The placeholder order must match the parameter list: chart status, three classes,
            // start, end, billing types, providers. The aliases t and a must exist in the select
            // query.
            sb.Append($"t.ChartStatus = ? AND t.ProcLogClass IN (?,?,?) AND ");
            sb.Append($"{dateBy} >= ? AND {dateBy} <= ? AND ");
            // There is one placeholder per billing type and one per provider, so both arrays must
            // be non-null. With two billing types and three providers the text has 6 + 2 + 3 = 11
            // placeholders.
            sb.Append($"a.BillingType IN ({string.Join(",", options.BillingTypes.Select(_ => "?"))}) ");
            sb.Append($"AND t.ProvId IN ({string.Join(",", options.Providers.Select(_ => "?"))})");

            return sb.ToString();
        }

        private static object[] BuildAdjustmentsByProviderAndBillingTypeFilterParams(
            ReportOptionsData options,
            DateTime rangeStart,
            DateTime rangeEnd)
        {
            var parameters = new ArrayList
            {
                EChartStatus.Financial,
                EProcLogClass.Adjustment,
                EProcLogClass.FinanceCharge,
                EProcLogClass.LateCharge,
                rangeStart,
                rangeEnd
            };

            // AddRange adds each byte and each provider id as its own element, giving one value
            // per IN placeholder.
            parameters.AddRange(options.BillingTypes);
            parameters.AddRange(options.Providers);

            return parameters.ToArray();
        }

        private string GetDescription()
        {
            // Finance and late charges get fixed descriptions that start with a plus sign. Every
            // other class returns the stored column value.
            switch (this.ProcedureClass)
            {
                case EProcLogClass.FinanceCharge:
                    return "+Finance Charge";
                case EProcLogClass.LateCharge:
                    return "+Late Charge";
                default:
                    return _description;
            }
        }
    }
}
