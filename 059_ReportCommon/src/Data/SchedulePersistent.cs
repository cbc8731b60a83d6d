using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist;

namespace Report.Common.Data
{
    /// <summary>
    /// A resource's week schedule (RscUse): the practice's (resource type Practice) or a provider's;
    /// a row without a date is the resource's default week, a dated row a custom week starting then.
    /// The reports' derived records register the filter builder that calls BuildScheduleFilter/Params.
    /// </summary>
    [TableMapping("RscUse")]
    public class SchedulePersistent : Persistent
    {
        public const string ProviderSchedulesFilterKey = nameof(ProviderSchedulesFilterKey);

        [ColumnMapping("RscDate"), KeyColumn]
        public DateTime StartDate { get; set; }

        [ColumnMapping("RscType"), KeyColumn]
        public EResourceType Type { get; set; }

        [ColumnMapping("RscId"), KeyColumn]
        public string Id { get; set; }

        [ColumnMapping("RscData")]
        public byte[] Data { get; set; }

        /// <summary>
        /// The practice's weeks and the given providers' weeks: default weeks (no date) and custom weeks
        /// from the week before the range start to its end. Parameters: see BuildScheduleParams.
        /// </summary>
        public static string BuildScheduleFilter(IEnumerable<string> providers)
        {
            var ids = (providers ?? Enumerable.Empty<string>()).ToList();
            var providerClause = ids.Any() ? $" OR (RscType = ? AND RscId IN ({string.Join(", ", ids.Select(_ => "?"))}))" : string.Empty;
            return $"(RscType = ?{providerClause}) AND (RscDate IS NULL OR RscDate <= ? OR (RscDate >= ? AND RscDate <= ?))";
        }

        public static object[] BuildScheduleParams(DateTime start, DateTime end, IEnumerable<string> providers)
        {
            var ids = (providers ?? Enumerable.Empty<string>()).ToList();
            var result = new List<object> { (byte)EResourceType.Practice };
            if (ids.Any())
            {
                result.Add((byte)EResourceType.Provider);
                result.AddRange(ids);
            }
            // DateTime.MinValue stands for "no date" where the column holds one.
            result.Add(new DateTime(1900, 1, 1));
            result.Add(start.Date.AddDays(-6));
            result.Add(end.Date);
            return result.ToArray();
        }

        [Rallato.POAssist.Repository.AdHocFilterBuilder(ProviderSchedulesFilterKey)]
        public static Tuple<string, object[]> ProviderGoalsFilterBuilder(object[] @params)
        {
            var providers = @params[0] as IEnumerable<string>;
            var start = (DateTime)@params[1];
            var end = (DateTime)@params[2];
            return new Tuple<string, object[]>(BuildScheduleFilter(providers), BuildScheduleParams(start, end, providers));
        }
    }
}
