using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist;
using Rallato.POAssist.Repository;

namespace Report.Common.Models
{
    /// <summary>
    /// A provider's production goal for one month: a Totals row of type 10 (goals).
    /// </summary>
    [TableMapping("Totals")]
    [ConstantColumnParameter("Totalstype", (short)10)]
    public class Goals : Persistent
    {
        public const string ProviderGoalsFilterKey = nameof(ProviderGoalsFilterKey);

        [ColumnMapping("Provid"), KeyColumn]
        public string Id { get; set; }

        [ColumnMapping("Yr"), KeyColumn]
        public short Year { get; set; }

        [ColumnMapping("Mon"), KeyColumn]
        public short Month { get; set; }

        [ColumnMapping("Begbalance")]
        public decimal Goal { get; set; }

        /// <summary>
        /// Parameters: the provider ids, the range start and the range end; the goals of the months they span.
        /// </summary>
        [AdHocFilterBuilder(ProviderGoalsFilterKey)]
        public static Tuple<string, object[]> ProviderGoalsFilterBuilder(object[] @params)
        {
            var providers = (@params[0] as IEnumerable<string> ?? Enumerable.Empty<string>()).ToList();
            var start = (DateTime)@params[1];
            var end = (DateTime)@params[2];
            var where = "Totalstype = 10 AND (Yr * 100 + Mon) >= ? AND (Yr * 100 + Mon) <= ?";
            if (providers.Any())
                where += $" AND Provid IN ({string.Join(", ", providers.Select(_ => "?"))})";
            var values = new List<object> { start.Year * 100 + start.Month, end.Year * 100 + end.Month };
            values.AddRange(providers);
            return new Tuple<string, object[]>(where, values.ToArray());
        }
    }
}
