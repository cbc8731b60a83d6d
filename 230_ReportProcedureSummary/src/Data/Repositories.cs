/*
 * Maps category and transaction rows to persistent types whose SQL text comes from resources. It
 * turns ReportOptionsData into WHERE fragments with ? placeholders plus a positional parameter
 * array, selected by the filter-key constants. Each builder's placeholder order must match its
 * parameter order exactly. UnitOfWork registers a provider repository and repositories that wrap
 * each persistent row in its model type, sharing one connection.
 */
using System.Collections;
using System.Text;
using Rallato.POAssist.Repository;
using Report.Common.Data;
using Rallato.Persist.Common;
using Rallato.Persist.Attributes.TableLevelAttributes;
using System;
using System.Linq;
using Report.ProcedureSummary.Models;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Repository;
using Rallato.Common.Progress;
using Report.Common.Models;
using Properties = Report.ProcedureSummary.Properties;

namespace Report.ProcedureSummary.Data
{
    /// <summary>
    /// The attribute names the static method below that supplies the query text.
    /// </summary>
    [DynamicQueryStatement("SelectCategoryQuery")]
    public class CategoryPersistent : Persistent
    {
        public const string CategoryWithoutConditionsFilterKey = "CategoryWithoutConditionsFilterKey";

        public static string SelectCategoryQuery()
        {
            return Properties.Resources.SelectCategory;
        }

        [ColumnMapping("Id")]
        public byte Id { get; set; }

        [ColumnMapping("Description")]
        public string Description { get; set; }

        [AdHocFilterBuilder(CategoryWithoutConditionsFilterKey)]
        public static Tuple<string, object[]> CategoryFilterBuilder(object[] @params)
        {
            // If the first parameter is not ReportOptionsData, options is null and the builders
            // throw NullReferenceException.
            var options = @params[0] as ReportOptionsData;
            return new Tuple<string, object[]>(BuildCategoryFilter(options), BuildCategoryParams(options));
        }

        private static string BuildCategoryFilter(ReportOptionsData options)
        {
            var result = new StringBuilder();

            result.Append("c.MultiCode = ? AND c.Condition = ? ");
            // One placeholder per category; with Categories {3, 5} this becomes IN (?,?).
            result.Append("AND c.Category IN (" + string.Join(",", options.Categories.Select(_ => "?")) + ") ");
            // The grouping uses aliases c and d, so the resource query must define them.
            result.Append("Group By c.Category, d.Descript");

            return result.ToString();
        }

        private static object[] BuildCategoryParams(ReportOptionsData options)
        {
            // The two false values bind to MultiCode and Condition, so categories {3, 5} give
            // [false, false, 3, 5].
            var list = new ArrayList { false, false };
            list.AddRange(options.Categories);

            return list.ToArray();
        }
    }

    [DynamicQueryStatement("SelectTransactionQuery")]
    public class TransactionPersistent : Persistent
    {
        public const string CompletedProceduresFilterKey = "CompletedProceduresFilterKey";
        public const string CompletedProceduresYTDFilterKey = "CompletedProceduresYTDFilterKey";

        public static string SelectTransactionQuery()
        {
            return Properties.Resources.SelectTransaction;
        }
                
        [ColumnMapping("Amount")]
        public decimal Amount { get; set; }
        
        [ColumnMapping("ProvId")]
        public string ProvId { get; set; }
        
        [ColumnMapping("IsInactiveProvider")]
        public bool IsInactiveProvider { get; set; }
        
        [ColumnMapping("AdaCode")]
        public string AdaCode { get; set; }
        
        [ColumnMapping("CategoryId")]
        public byte CategoryId { get; set; }

        [ColumnMapping("CodeId")]
        public int CodeId { get; set; }

        [ColumnMapping("Description")]
        public string Description { get; set; }

        [AdHocFilterBuilder(CompletedProceduresFilterKey)]
        public static Tuple<string, object[]> ProceduresFilterBuilder(object[] @params)
        {
            var options = @params[0] as ReportOptionsData;
            // Both filter keys share one WHERE text; only the date pair bound to it differs.
            return new Tuple<string, object[]>(BuildTransactionFilter(options), BuildTransactionParams(options, false));
        }

        [AdHocFilterBuilder(CompletedProceduresYTDFilterKey)]
        public static Tuple<string, object[]> ProceduresYTDFilterBuilder(object[] @params)
        {
            var options = @params[0] as ReportOptionsData;
            return new Tuple<string, object[]>(BuildTransactionFilter(options), BuildTransactionParams(options, true));
        }

        private static string BuildTransactionFilter(ReportOptionsData options)
        {
            var result = new StringBuilder();

            result.Append("t.ChartStatus = ? ");
            result.Append("AND t.ProvId IN (" + string.Join(",", options.Providers.Select(_ => "?")) + ") ");
            result.Append("AND a.BillingType IN (" + string.Join(",", options.BillingTypes.Select(_ => "?")) + ") ");
            result.Append("AND c.Category IN (" + string.Join(",", options.Categories.Select(_ => "?")) + ")");

            // UseProcedureDate picks which transaction date the range tests.
            var columnName = $"t.{(options.UseProcedureDate ? "ProcDate" : "CreateDate")}";
            // The upper bound comes before the lower, so the parameters list end date then start
            // date.
            result.Append($"AND {columnName} <= ? AND {columnName} >= ?");

            return result.ToString();
        }

        private static object[] BuildTransactionParams(ReportOptionsData options, bool isYTD)
        {
            // Parameters follow placeholder order: status, providers, billing types, categories,
            // then dates; two providers, one billing type and one category give seven values.
            var list = new ArrayList { EChartStatus.Completed };
            list.AddRange(options.Providers);
            list.AddRange(options.BillingTypes);
            list.AddRange(options.Categories);

            // isYTD chooses the YTD range instead of the report range for the same placeholders.
            if (isYTD)
            {
                list.Add(options.RangeEndYTDDate);
                list.Add(options.RangeStartYTDDate);
            }
            else
            {
                list.Add(options.RangeEndDate);
                list.Add(options.RangeStartDate);
            }

            return list.ToArray();
        }
    }

    public sealed class UnitOfWork : PersistentUnitOfWork, IFilterUnitOfWork, IProviderRepositoryAware, IBillingTypeRepositoryAware
    {
        /// <summary>
        /// Opens a fresh connection from Manager for each unit of work.
        /// </summary>
        public UnitOfWork()
            : this(Manager.GetNewConnection())
        {
        }

        public UnitOfWork(IConnection connection)
            : base(connection)
        {
            // The provider repository is built without the connection passed here.
            AddRepository(new ProviderRepository());
            // Each row read is converted to its model by the constructor lambda.
            AddRepository(new PersistentRepository<ProcedureCategory, CategoryPersistent>(connection, p => new ProcedureCategory(p)));
            AddRepository(new PersistentRepository<ProcedureTransaction, TransactionPersistent>(connection, p => new ProcedureTransaction(p)));
        }

        /// <summary>
        /// Both properties look up repositories by entity type among those added with
        /// AddRepository.
        /// </summary>
        IRepository<Provider> IProviderRepositoryAware.Providers => this.GetRepository<Provider>();
        IRepository<BillingType> IBillingTypeRepositoryAware.BillingTypes => this.GetRepository<BillingType>();
    }
}
