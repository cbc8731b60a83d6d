/*
 * Builds newest-first display lists of the distinct submission months and submission days in
 * admin.accountsubmissions. Each query returns DateRecord rows whose properties are matched to the
 * selected SQL expressions by their ColumnMapping names. The numbers are joined into a text date,
 * parsed back with DateTime.Parse under the current culture, then sorted and formatted.
 */
using Rallato.Persist;
using Rallato.Persist.Common;
using Brivino.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnero.BillingStatements.History
{
    public class DateRecord
    {
        [ColumnMapping("dayofmonth(submissiondate)")]
        public int DayOfMonth { get; set; }
        [ColumnMapping("month(submissiondate)")]
        public int Month { get; set; }
        [ColumnMapping("year(submissiondate)")]
        public int Year { get; set; }
    }

    public class GetSubmissionsByDateController
    {
        public static IFactory<GetSubmissionsByDateController> Factory { get; set; }

        public List<string> GetMonthsList(IConnection connection)
        {
            // DISTINCT keeps one row per month and year, so each month appears once. DayOfMonth is
            // not selected here and is never read.
            var sqlSelect = @"SELECT DISTINCT MONTH(submissiondate), YEAR(submissiondate) FROM admin.accountsubmissions";
            var monthList = connection.ExecuteSQLQuerySelect<DateRecord>(sqlSelect);
            var dateList = new List<DateTime>();

            foreach (var month in monthList)
            { 
                // In a month-first culture such as en-US, March 2021 gives "3-2021", which parses
                // to the first of that month and is shown as "Mar 2021".
                var date = string.Format("{0}-{1}", month.Month, month.Year);
                dateList.Add(DateTime.Parse(date));
            }
            return dateList.OrderByDescending(x => x.Date).ToList().ConvertAll(x => x.ToString("MMM yyyy"));
        }

        public List<string> GetDateList(IConnection connection)
        {
            var sqlSelect = @"SELECT DISTINCT DAYOFMONTH(submissiondate), MONTH(submissiondate), YEAR(submissiondate) FROM admin.accountsubmissions";
            var monthList = connection.ExecuteSQLQuerySelect<DateRecord>(sqlSelect);
            var dateList = new List<DateTime>();

            foreach (var month in monthList)
            {
                // The month-day-year order, e.g. "3-15-2021", needs a culture that reads the month
                // first.
                var date = string.Format("{0}-{1}-{2}", month.Month, month.DayOfMonth, month.Year);
                dateList.Add(DateTime.Parse(date));
            }
            return dateList.OrderByDescending(x => x.Date).ToList().ConvertAll(x => x.ToShortDateString());
        }
    }
}
