using System;
using System.Collections;
using System.Linq;
using System.Text;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.POAssist.Repository;
using Newtonsoft.Json;
using Report.Common.Calculators;
using Report.PaymentSummary.Properties;

namespace Report.PaymentSummary.Models
{
    /// <summary>
    /// Represents a transaction in the payment summary report model.
    /// </summary>
    [DynamicQueryStatement(nameof(SelectPaymentsQuery))]
    public class Transaction : Persistent, ISummaryTransaction
    {
        /// <summary>
        /// Gets the key for the adjustments by provider and billing type filter.
        /// </summary>
        public const string PaymentsByProviderAndBillingTypeFilterKey = "PaymentsByProviderAndBillingTypeFilterKey";

        /// <summary>
        /// Holds the raw column value; the Description getter may replace it with a payment-method
        /// label.
        /// </summary>
        private string _description;

        /// <summary>
        /// The select query which return all the Payment report transactions
        /// </summary>
        /// <returns></returns>
        public static string SelectPaymentsQuery() { return Resources.SelectTransactions; }

        /// <summary>
        /// Gets or sets the amount associated with the property.
        /// </summary>
        [ColumnMapping("Amount")]
        public decimal Amount { set; get; }

        /// <summary>
        /// Gets or sets the provider ID.
        /// </summary>
        [ColumnMapping("ProviderId")]
        public string ProviderId { set; get; }

        /// <summary>
        /// Gets or sets the procedure class associated with the property.
        /// </summary>
        [ColumnMapping("ProcedureClass")]
        public EProcLogClass ProcedureClass { set; get; }

        /// <summary>
        /// Gets or sets the chart status of the property.
        /// </summary>
        [ColumnMapping("ChartStatus")]
        public EChartStatus ChartStatus { set; get; }

        /// <summary>
        /// Gets or sets the definition ID.
        /// </summary>
        [ColumnMapping("DefinitionId")]
        public byte DefinitionId { set; get; }

        /// <summary>
        /// Gets or sets the date of the procedure.
        /// </summary>
        [ColumnMapping("ProcedureDate")]
        public DateTime ProcedureDate { set; get; }

        /// <summary>
        /// Gets or sets the entry date of the property.
        /// </summary>
        [ColumnMapping("EntryDate")]
        public DateTime EntryDate { set; get; }

        /// <summary>
        /// Gets or sets the authentication status of the property.
        /// </summary>
        [ColumnMapping("AuthStatus")]
        public byte AuthStatus { set; get; }

        /// <summary>
        /// Gets or sets the insurance type.
        /// </summary>
        [ColumnMapping("InsuranceType")]
        public string InsuranceType { set; get; }

        /// <summary>
        /// Gets or sets the description of the property.
        /// </summary>
        [ColumnMapping("Description")]
        public string Description
        {
            // TrimStart strips leading whitespace from whichever text GetDescription returns,
            // whether the stored value or the built label; null stays null.
            get => GetDescription()?.TrimStart();
            set => _description = value;
        }

        /// <summary>
        /// Builds the adhoc filter for adjustments by provider and billing type.
        /// </summary>
        /// <param name="params">The parameters for the filter.</param>
        /// <returns>A tuple containing the filter query and the parameters.</returns>
        [AdHocFilterBuilder(PaymentsByProviderAndBillingTypeFilterKey)]
        public static Tuple<string, object[]> AdjustmentsByProviderAndBillingTypeFilterBuilder(object[] @params)
        {
            // Parameter order is fixed: options, range start, range end. A missing or wrongly
            // typed element throws ArgumentException rather than building a partial filter.
            var options = @params.ElementAtOrDefault(0) as ReportOptionsData ?? throw new ArgumentException("Element at index 0 need to be ReportOptionsData");
            if (@params.ElementAtOrDefault(1) is not DateTime rangeStart) throw new ArgumentException("Element at index 1 need to be DateTime (Range start)");
            if (@params.ElementAtOrDefault(2) is not DateTime rangeEnd) throw new ArgumentException("Element at index 2 need to be DateTime (Range end)");

            // The query text and the parameter array are built separately, so their placeholder
            // order must match exactly.
            return new Tuple<string, object[]>(
                BuildAdjustmentsByProviderAndBillingTypeFilter(options),
                BuildAdjustmentsByProviderAndBillingTypeFilterParams(options, rangeStart, rangeEnd)
                );
        }

        /// <summary>
        /// Builds the filter for adjustments filtered by provider and biling code.
        /// </summary>
        /// <param name="options">The report options.</param>
        /// <returns>The filter query.</returns>
        private static string BuildAdjustmentsByProviderAndBillingTypeFilter(ReportOptionsData options)
        {
            StringBuilder query = new StringBuilder();
            // Selects the date column by UseProcedureDate; both comparisons below use the same
            // column.
            string dateColumn = "t." + (options.UseProcedureDate ? "ProcDate" : "CreateDate");

            // Each "?" is positional. The order here (status, two classes, two dates, billing
            // types, providers) must stay in step with the parameter list.
            query.Append("t.ChartStatus = ?");

            query.Append(" AND t.ProcLogClass IN (?, ?)");

            query.Append($" AND {dateColumn} >= ? AND {dateColumn} <= ?");

            //Billing type IN (@p11, @p13 @p14)
            query.Append($" AND a.BillingType IN ({string.Join(",", options.BillingTypes.Select(_ => "?"))})");

            //Pit.ProvId IN (@p2, @p3)
            query.Append($" AND t.ProvId IN ({string.Join(",", options.Providers.Select(_ => "?"))})");

            // BillingTypes and Providers must be non-null. An empty array gives "IN ()", and the
            // query then depends on how the database treats an empty list.
            return query.ToString();
        }

        /// <summary>
        /// Builds the parameters for filtering adjustments by provider and billing type.
        /// </summary>
        /// <param name="options">The report options.</param>
        /// <param name="rangeStart">The start of the date range.</param>
        /// <param name="rangeEnd">The end of the date range.</param>
        /// <returns>An array of parameters.</returns>
        private static object[] BuildAdjustmentsByProviderAndBillingTypeFilterParams(ReportOptionsData options, DateTime rangeStart, DateTime rangeEnd)
        {
            // Fixed parameters in placeholder order: one status, two procedure classes, then start
            // and end dates. For 2 billing types and 3 providers the array holds 5 + 2 + 3 = 10
            // values.
            ArrayList @params = new ArrayList()
            {
                EChartStatus.Financial, //Pit.ChartStatus = @p1
                EProcLogClass.Payment, //Pit.ProcedureClass IN (@p2, @p3) 
                EProcLogClass.Insurance, //Pit.ProcedureClass IN (@p2, @p3)
                rangeStart, //Pit.CreateDate >= @p4
                rangeEnd //Pit.CreateDate <= @p5
            };

            // Billing types are added before providers, matching the order of the IN clauses in
            // the query.
            @params.AddRange(options.BillingTypes);
            @params.AddRange(options.Providers);

            return @params.ToArray();
        }
        
        /// <summary>
        /// Gets the description of the transaction.
        /// </summary>
        /// <returns>The description.</returns>
        private string GetDescription()
        {
            // Only insurance payments (Insurance, Financial) get a payment-method label; every other
            // row keeps its stored description.
            if (ProcedureClass != EProcLogClass.Insurance || ChartStatus != EChartStatus.Financial) return _description;

            switch (AuthStatus)
            {
                // AuthStatus maps to payment method: 0 check, 1 electronic, 2 and 3 credit card.
                // Any other value falls back to the stored description.
                case 0:
                    // A null InsuranceType gives " Ins Check Payment", and the leading space is
                    // then removed by TrimStart in the getter.
                    return InsuranceType + " Ins Check Payment";
                case 1:
                    return InsuranceType + " Ins Electronic Payment";
                case 2:
                case 3:
                    return InsuranceType + " Ins Credit Card Payment";
                default:
                    return _description;
            }
        }
    }
}
