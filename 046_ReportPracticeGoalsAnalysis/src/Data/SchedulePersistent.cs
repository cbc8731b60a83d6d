/*
 * Redeclares the shared schedule persistent's filter key and builder with new, so the builder
 * tagged ProviderSchedulesFilterKey in this class reads this report's ReportOptionsData and reuses
 * the base filter and parameter helpers.
 */
using Rallato.Common.Helpers;
using Rallato.POAssist.Repository;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Report.Common.Data;
using Report.PracticeGoalsAnalysis.Models;
using System;
using SchedulePersistent = Report.Common.Data.SchedulePersistent;

namespace Report.PracticeGoalsAnalysis.Data
{
    public class SchedulePersistent : Common.Data.SchedulePersistent
    {
        public new const string ProviderSchedulesFilterKey = nameof(ProviderSchedulesFilterKey);

        [AdHocFilterBuilder(ProviderSchedulesFilterKey)]
        public static new Tuple<string, object[]> ProviderGoalsFilterBuilder(object[] @params)
        {
            var options = @params[0] as ReportOptionsData;

            var where = BuildScheduleFilter(options.SelectedProviders);
            // Unlike the transaction filter, which uses RangeStart and RangeEnd as they are, the
            // bounds here go through MonthStart and MonthEnd first.
            var filterParams = BuildScheduleParams(options.RangeStart.MonthStart(), options.RangeEnd.MonthEnd(), options.SelectedProviders);

            return new Tuple<string, object[]>(where, (object[])filterParams);
        }
    }
}
