/*
 * Supplies the provider and date-range filter for schedule rows. It reuses the inherited
 * BuildScheduleFilter and BuildScheduleParams with the report options passed as the first
 * argument.
 */
using Rallato.POAssist.Repository;
using Report.Common.Data;
using Report.ScheduleSummary.Models;
using System;
using System.Linq;

namespace Report.ScheduleSummary.Data
{
	public class SchedulePersistent : Common.Data.SchedulePersistent
	{
		public const string ProviderSchedulesFilterKey = "ProviderSchedulesFilterKey";

		[AdHocFilterBuilder(ProviderSchedulesFilterKey)]
		public static Tuple<string, object[]> ProviderGoalsFilterBuilder(object[] @params)
		{
			ReportOptionsData options = @params[0] as ReportOptionsData;
            // The inherited helpers take a list, so the provider array is copied into one first.
            System.Collections.Generic.List<string> providers = options.Providers.ToList();
            return new Tuple<string, object[]>(BuildScheduleFilter(providers), BuildScheduleParams(options.RangeStartDate, options.RangeEndDate, providers));
		}
	}
}
