/*
 * Maps transaction rows to an amount and a provider, and builds the filter for them. The filter
 * covers providers, a date window on the procedure or creation date, and completed charts. When
 * adjustments are included, it also adds financial rows. The builder takes the report options
 * first and an optional set of adjustment definition ids second, and it returns the condition and
 * the values for its placeholders in the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.POAssist.Repository;
using Report.ScheduleSummary.Models;
using Report.ScheduleSummary.Properties;

namespace Report.ScheduleSummary.Data
{
	[DynamicQueryStatement("SelectTransactionQuery")]
	public class TransactionPersistent : Persistent
	{
		public const string ProviderTransactionsFilterKey = "ProviderTransactionsFilterKey";

		public static string SelectTransactionQuery()
		{
			return Resources.SelectTransaction;
		}

		[ColumnMapping("Amount")]
		public decimal Amount { get; set; }
		
		[ColumnMapping("Provider")]
		public string Provider { get; set; }

		[AdHocFilterBuilder(ProviderTransactionsFilterKey)]
		public static Tuple<string, object[]> ProviderGoalsFilterBuilder(object[] @params)
		{
			ReportOptionsData options = @params[0] as ReportOptionsData;
			// @params must have a second element. A null there, or a value that is not an int
			// sequence, counts as no adjustments.
			IEnumerable<int> adjustments = @params[1] as IEnumerable<int> ?? Enumerable.Empty<int>();

			return new Tuple<string, object[]>(BuildTransactionFilter(options, adjustments), BuildTransactionParams(options, adjustments));
		}

		private static string BuildTransactionFilter(ReportOptionsData options, IEnumerable<int> adjustments)
		{
			var filter = new StringBuilder();
			filter.Append("t.ProvId IN (" + string.Join(",", options.Providers.Select(p => "?")) + ") ");
			// UseProcedureDate picks which date column both bounds apply to.
			string date = "t." + (options.UseProcedureDate ? "ProcDate" : "CreateDate");
			filter.Append("AND " + date + " <= ? AND " + date + " >= ? ");
			// This parenthesis is closed after the optional adjustment branch, so the whole status
			// test stays one OR group.
			filter.Append("AND (t.ChartStatus = ?");
			// Besides completed charts, adjustments add financial adjustment, finance charge and
			// late charge rows.
			if (options.IsProductionAdjustmentsIncluded)
			{
				// AND binds tighter than OR, so the DefId or Descript test below pairs only with
				// the third ProcLogClass comparison.
				filter.Append(" OR (t.ChartStatus = ? AND (t.ProcLogClass = ? OR t.ProcLogClass = ? ");
				filter.Append("OR t.ProcLogClass = ? ");
				filter.Append(adjustments.Any() ? "AND d.DefId IN (" + string.Join(",", adjustments.Select(p => "?")) + ")" : "AND d.Descript LIKE ?");
				filter.Append("))");
			}

			filter.Append(")");
			return filter.ToString();
		}

		private static object[] BuildTransactionParams(ReportOptionsData options, IEnumerable<int> adjustments)
		{
			// The order mirrors the placeholders. With two providers, adjustments included and
			// three ids, there are 2+2+1+4+3 = 12 values.
			var @params = new ArrayList();

			@params.AddRange(options.Providers);
			@params.Add(options.RangeEndDate);
			@params.Add(options.RangeStartDate);
			@params.Add(EChartStatus.Completed);
			if (options.IsProductionAdjustmentsIncluded)
			{
				@params.Add(EChartStatus.Financial);
				@params.Add(EProcLogClass.FinanceCharge);
				@params.Add(EProcLogClass.LateCharge);
				@params.Add(EProcLogClass.Adjustment);

				if (adjustments.Any())
				{
					// ArrayList.AddRange needs an ICollection, so the sequence is turned into a
					// list first.
					@params.AddRange(adjustments.ToList());
				}
				else
				{
					// With no ids, the LIKE pattern matches descriptions that start with a plus
					// sign.
					@params.Add("+%");
				}
			}

			return @params.ToArray();
		}
	}
}
