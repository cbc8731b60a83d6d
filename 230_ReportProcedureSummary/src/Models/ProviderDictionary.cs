/*
 * Turns a group of transactions that share one provider key into a summary row. The row's percent
 * is measured against the total that is passed in.
 */
using System.Collections.Generic;
using System.Linq;

namespace Report.ProcedureSummary.Models
{
    public class ProviderDictionary : Dictionary<string, ReportPartData>
    {
        public void Add(IGrouping<string, ProcedureTransaction> providerGroup, decimal providerTotal)
        {
            // Dictionary.Add throws ArgumentException on a duplicate provider key.
            this.Add(providerGroup.Key, this.BuildProvider(providerGroup, providerTotal));
        }

        private ReportPartData BuildProvider(IGrouping<string, ProcedureTransaction> providerGroup, decimal providerTotal)
        {
            var first = providerGroup.First();
            var total = providerGroup.Sum(t => t.Amount);

            return new ReportPartData(
                first.ProvId + (first.IsInactiveProvider ? "<I>" : string.Empty),
                providerGroup.Count(),
                total,
                providerTotal);
        }
    }
}
