using System;

using Rallato.POAssist.Repository;
using Report.Common.Data;

namespace Report.ScheduledProductionForecast.Data
{
    /// <summary>
    /// Schedule repository for work orders.
    /// </summary>
    public class SchedulePersistent : Report.Common.Data.SchedulePersistent
    {
        #region Public Constants

        /// <summary>
        /// Key present on the repository for the provider schedules filter.
        /// </summary>
        public const string ProviderSchedulesFilterKey = "ProviderSchedulesFilterKey";

        #endregion

        #region Public Methods

        /// <summary>
        /// Simple method used to build a filter and parameters to retrieve
        /// the schedules of the providers within the report's date range.
        /// </summary>
        /// <param name="params">The array of parameters.</param>
        /// <returns>A tuple of the where clause and the array of parameter values to pass to the query.</returns>
        [AdHocFilterBuilder(ProviderSchedulesFilterKey)]
        public static Tuple<string, object[]> ProviderScheduleFilterBuilder(object[] @params)
        {
            // The first parameter must be the report options; any other type leaves opts null and
            // the next statement throws a NullReferenceException.
            var opts = @params[0] as Models.ReportOptionsData;

            // The filter and its parameters come from the same provider list, so the where clause
            // placeholders and the parameter values stay in step.
            return new Tuple<string, object[]>(
                BuildScheduleFilter(opts.Providers),
                BuildScheduleParams(opts.RangeStartDate, opts.RangeEndDate, opts.Providers)
            );
        }

        #endregion
    }
}
