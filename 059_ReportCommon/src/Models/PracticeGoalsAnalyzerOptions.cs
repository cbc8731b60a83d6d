using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.Common.Models
{
    /// <summary>
    /// What the practice goals analysis compares: the providers, the date range, and whether production
    /// counts on the procedure date or the entry date.
    /// </summary>
    public class PracticeGoalsAnalyzerOptions
    {
        public PracticeGoalsAnalyzerOptions(IEnumerable<string> selectedProviders, DateTime rangeStart, DateTime rangeEnd, bool useProcedureDate)
        {
            SelectedProviders = (selectedProviders ?? Enumerable.Empty<string>()).ToList();
            RangeStart = rangeStart.Date;
            RangeEnd = rangeEnd.Date;
            UseProcedureDate = useProcedureDate;
        }

        public IReadOnlyList<string> SelectedProviders { get; }

        public DateTime RangeStart { get; }

        public DateTime RangeEnd { get; }

        public bool UseProcedureDate { get; }
    }
}
