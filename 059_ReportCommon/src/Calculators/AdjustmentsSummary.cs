/*
 * Groups adjustment transactions into Summary rows, one per distinct pair of DefinitionId and
 * ProcedureClass. Each row is labelled "[P]" or "[C]" followed by the first transaction's
 * description. GetIsProduction decides that label, and CheckIfProductionAdjustment exposes the
 * same test to callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Report.Common.Models;
using System.Text.RegularExpressions;


namespace Report.Common.Calculators
{
    /// <summary>
    /// A class that group transactions by a <see cref="IAdjustmentSummaryTransaction.Description"/> property.
    /// </summary>
    /// <typeparam name="T">A transaction type.</typeparam>
    public class AdjustmentsSummary<T> : SummaryCalculatorBase<T> where T : IAdjustmentSummaryTransaction
    {
        private readonly IEnumerable<int> _productionIds;

        public AdjustmentsSummary(IEnumerable<int> productionIds)
            : base(t => $"{t.DefinitionId}-{t.ProcedureClass}")
        {
            _productionIds = productionIds;
        }

        public bool CheckIfProductionAdjustment(IAdjustmentSummaryTransaction adjustment)
        {
            return GetIsProduction(adjustment);
        }

        protected override Summary BuildSummary(object uniqueId, IEnumerable<T> transactions, IEnumerable<T> allTransactions)
        {
            if (!transactions.Any())
            {
                return null;
            }

            var first = transactions.First();

            return new Summary((GetIsProduction(first) ? "[P]" : "[C]") + first.Description, transactions.Count(), transactions.Sum(a => a.Amount), allTransactions.Sum(a => a.Amount))
            {
                // Removes one leading plus or minus sign, so "+Refund" and "-Refund" both sort
                // under "Refund".
                SortId = Regex.Replace(first.Description, "^(\\+|\\-)", string.Empty),
                UniqueId = uniqueId,
            };
        }

        private bool GetIsProduction(IAdjustmentSummaryTransaction adjustment)
        {
            // Since && binds tighter than ||, a charge adjustment counts as production only when
            // the id list is empty; for example, an empty list with IsChargeAdjustment true gives
            // "[P]".
            return _productionIds.Contains(adjustment.DefinitionId) || adjustment.IsFinanceOrLateCharge || !_productionIds.Any() && adjustment.IsChargeAdjustment;
        }
    }
}
