/*
 * Builds per-code summary rows, each from a group of transactions that share one integer key. Each
 * row is sized against the category total the caller passes in. Each row's Providers starts empty
 * and is filled later.
 */
using System.Collections.Generic;
using System.Linq;

namespace Report.ProcedureSummary.Models
{
    public class CodeDictionary : Dictionary<int, CodeDictionaryRow>
    {
        public void Add(IGrouping<int, ProcedureTransaction> codeGroup, decimal categoryTotals)
        {
            // Dictionary.Add throws ArgumentException if this key is already present.
            this.Add(codeGroup.Key, this.BuildCode(codeGroup, categoryTotals));
        }

        private CodeDictionaryRow BuildCode(IGrouping<int, ProcedureTransaction> codeGroup, decimal categoryTotals)
        {
            var first = codeGroup.First();
            // Example: amounts 30, 30 and 40 against a category total of 400 give quantity 3,
            // total 100, average about 33.33 and 25 percent.
            var total = codeGroup.Sum(t => t.Amount);

            return new CodeDictionaryRow
            {
                CompletedProcedure = new ReportPartData(first.AdaCode, codeGroup.Count(), total, categoryTotals),
                Providers = new ProviderDictionary(),
            };
        }
    }

    public class CodeDictionaryRow
    {
        public ReportPartData CompletedProcedure { get; set; }

        public ProviderDictionary Providers { get; set; }
    }
}
