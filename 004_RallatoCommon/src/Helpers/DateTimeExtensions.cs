/*
 * Works out period boundaries (month, year, week, fiscal year), day/month/year sequences and
 * range-guarded day arithmetic for a DateTime. The parameterless overloads forward to the counted
 * ones with 1 or 0. The week-end and fiscal-end methods build on the matching start method. The
 * int day-adders check the range before handing off to the double overloads. WeekStart and WeekEnd
 * follow the current thread's culture, while the Prev/Next week methods count from Sunday using
 * the raw DayOfWeek number.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.Common.Helpers
{
    public static class DateTimeExtensions
    {
        public static DateTime PrevMonthStart(this DateTime dateTime, int prevCount)
        {
            // The time of day is dropped, so the result is midnight on day 1. A positive prevCount
            // moves back and a negative one moves forward: a March date with prevCount 2 gives 1
            // January.
            DateTime firstOfMonth = new DateTime(dateTime.Year, dateTime.Month, 1);
            return firstOfMonth.AddMonths(-1 * prevCount);
        }

        public static DateTime PrevMonthEnd(this DateTime dateTime, int prevCount)
        {
            DateTime firstOfMonth = new DateTime(dateTime.Year, dateTime.Month, 1);
            // Zero and negative counts both give the current month's last day. Otherwise it steps
            // back prevCount - 1 months from the first of this month and takes the day before: a
            // March date with prevCount 2 reaches 1 February, then 31 January.
            if (prevCount <= 0)
                return firstOfMonth.AddMonths(1).AddDays(-1);
            return firstOfMonth.AddMonths((prevCount - 1) * -1).AddDays(-1);
        }

        public static DateTime PrevMonthStart(this DateTime dateTime)
        {
            return dateTime.PrevMonthStart(1);
        }

        public static DateTime MonthStart(this DateTime dateTime)
        {
            return dateTime.PrevMonthStart(0);
        }

        public static DateTime PrevMonthEnd(this DateTime dateTime)
        {
            return dateTime.PrevMonthEnd(1);
        }
        public static DateTime MonthEnd(this DateTime dateTime)
        {
            return dateTime.PrevMonthEnd(0);
        }

        public static DateTime PrevYearStart(this DateTime dateTime, int prevCount)
        {
            // Only the year of the shifted date is used, so month, day and time are dropped; a
            // year shifted outside 1..9999 makes AddYears throw.
            return new DateTime(dateTime.AddYears(prevCount * -1).Year, 1, 1);
        }

        public static DateTime PrevYearEnd(this DateTime dateTime, int prevCount)
        {
            return new DateTime(dateTime.AddYears(prevCount * -1).Year, 12, 31);
        }

        public static DateTime PrevYearStart(this DateTime dateTime)
        {
            return dateTime.PrevYearStart(1);
        }

        public static DateTime PrevYearEnd(this DateTime dateTime)
        {
            return dateTime.PrevYearEnd(1);
        }

        public static DateTime PrevWeekStart(this DateTime dateTime)
        {
            // DayOfWeek counts Sunday as 0, so this is Sunday-based whatever the culture, and it
            // keeps the time of day: a Wednesday (3) goes back 10 days to the previous week's
            // Sunday.
            return dateTime.AddDays(-(int)dateTime.DayOfWeek - 7);
        }

        public static DateTime PrevWeekEnd(this DateTime dateTime)
        {
            // Going back DayOfWeek + 1 days lands on the Saturday just before this week's Sunday;
            // a Wednesday goes back 4 days.
            return dateTime.AddDays(-(int)dateTime.DayOfWeek - 1);
        }

        public static DateTime WeekStart(this DateTime dateTime)
        {
            // Thanks http://stackoverflow.com/questions/38039/how-can-i-get-the-datetime-for-the-start-of-the-week
            var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Subtracting the two DayOfWeek values gives -6..6, and adding 7 to a negative result
            // keeps it in 0..6. In a Monday-first culture a Sunday gives 0 - 1 = -1, then 6, so it
            // goes back six days to Monday.
            var diff = dateTime.DayOfWeek - currentCulture.DateTimeFormat.FirstDayOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }

            return dateTime.AddDays(-1 * diff).Date;
        }

        public static DateTime NextWeekStart(this DateTime dateTime)
        {
            return dateTime.NextWeekStart(DateTime.Today);
        }

        public static DateTime NextWeekStart(this DateTime dateTime, DateTime today)
        {
            // The offset comes from today's weekday, not from dateTime's, and the time of day is
            // kept. When both share a date, the result is next Sunday: a Wednesday moves forward 4
            // days.
            return dateTime.AddDays(-(int)today.DayOfWeek + 7);
        }

        public static DateTime WeekEnd(this DateTime dateTime)
        {
            // Six days after the culture's week start and at midnight, so any time later on that
            // last day falls after the result.
            return dateTime.WeekStart().AddDays(6);
        }

        public static DateTime NextWeekEnd(this DateTime dateTime)
        {
            return dateTime.NextWeekEnd(DateTime.Today);
        }

        public static DateTime NextWeekEnd(this DateTime dateTime, DateTime today)
        {
            // Thirteen days past this week's Sunday, measured from today's weekday, which is the
            // Saturday of next week when dateTime and today share a date.
            return dateTime.AddDays(-(int)today.DayOfWeek + 7 + 6);
        }

        /// <summary>
        /// Gets the start of the FiscalYear.  Requires the system FiscalYear
        /// </summary>        
        public static DateTime FiscalYearStart(this DateTime date, short fiscalMonth)
        {
            // fiscalMonth must be 1..12 or the constructor throws. If day 1 of that month lies
            // after date, the fiscal year began in the previous calendar year: fiscalMonth 7 with
            // a March date gives 1 July a year earlier. The d.Year > 1 test keeps AddYears from
            // going below year 1.
            var d = new DateTime(date.Year, fiscalMonth, 1);
            if (d > date && d.Year > 1)
                d = d.AddYears(-1);

            return d;
        }

        public static DateTime FiscalYearEnd(this DateTime today, short fiscalMonth)
        {
            var d = today.FiscalYearStart(fiscalMonth);
            d = d.AddYears(1);
            // One year after the start, minus one day, is the day before the next fiscal start: a
            // start of 1 July gives 30 June.
            return d.AddDays(-1);
        }

        public static DateTime PrevFiscalYearStart(this DateTime today, short fiscalMonth)
        {
            // From the fiscal month onward, the current fiscal year began this calendar year, so
            // the previous one began one year back; before that month it began two years back. For
            // example, fiscalMonth 7 with a March date gives 1 July two years earlier.
            return new DateTime(today.PrevYearStart(today.Month >= fiscalMonth ? 1 : 2).Year, fiscalMonth, 1);
        }

        public static DateTime PrevFiscalYearEnd(this DateTime today, short fiscalMonth)
        {
            var d = today.PrevFiscalYearStart(fiscalMonth);
            d = d.AddYears(1);
            return d.AddDays(-1);
        }

        public static IEnumerable<DateTime> EachDayTo(this DateTime from, DateTime to)
        {
            // Compares dates only and starts at from's midnight; if from is after to, nothing is
            // yielded.
            for (var day = from.Date; day.Date <= to.Date; day = day.AddDays(1))
                yield return day;
        }

        public static IEnumerable<DateTime> EachMonthTo(this DateTime from, DateTime to)
        {
            // Each step adds a month to the previous result, so a day clamped by a short month
            // stays clamped: a start on the 31st moves to February's last day and keeps that day
            // number afterwards.
            for (var month = from.Date; month.Date <= to.Date; month = month.AddMonths(1))
                yield return month;
        }

        public static IEnumerable<DateTime> EachYearTo(this DateTime from, DateTime to)
        {
            for (var year = from.Date; year.Date <= to.Date; year = year.AddYears(1))
                yield return year;
        }
        /// <summary>
        /// Adds the specified number of months to the specified date.
        /// </summary>
        /// <param name="dateTime">The date.</param>
        /// <param name="months">The numbers of months</param>
        /// <param name="roundToNextMonth">True if AddMonths should round to the next month if the remaining date exceeds the available days.</param>
        public static DateTime AddMonths(this DateTime dateTime, int months, bool roundToNextMonth)
        {
            if (roundToNextMonth)
            {
                // Inside this method, dateTime.AddMonths(months) binds to DateTime's own instance
                // method, which takes precedence over this extension, so the call does not
                // recurse.
                var result = dateTime.AddMonths(months);
                // AddMonths clamps to the target month's last day. When that month is shorter than
                // the source day, the result moves to the first of the following month instead and
                // loses its time: 31 January plus one month is clamped to 28 February, 28 < 31, so
                // the result is 1 March.
                if (DateTime.DaysInMonth(result.Year, result.Month) < dateTime.Day)
                {
                    result = result.AddMonths(1);
                    result = new DateTime(result.Year, result.Month, 1);
                }
                return result;
            }
            return dateTime.AddMonths(months);
        }

        /// <summary>
        /// Safe addition 
        /// </summary>
        public static DateTime AddDaysOrMaxValue(this DateTime dateTime, int days)
        {
            // int.MinValue is excluded outright because Math.Abs(int.MinValue) would overflow; the
            // check is against the absolute day count. Any value that fails goes straight to
            // MaxValue, including a large negative count.
            if (days != int.MinValue && (DateTime.MaxValue - dateTime).Days >= Math.Abs(days))
            {
                // The cast selects the double overload; without it, this call would resolve back
                // to this same method.
                return dateTime.AddDaysOrMaxValue((double)days);
            }

            return DateTime.MaxValue;
        }

        /// <summary>
        /// Safe subtraction 
        /// </summary>
        public static DateTime AddDaysOrMinValue(this DateTime dateTime, int days)
        {
            // Mirrors the max check but measures from MinValue: int.MinValue, or any count larger
            // in size than the days since MinValue, whether positive or negative, returns
            // MinValue.
            if (days != int.MinValue && (dateTime - DateTime.MinValue).Days >= Math.Abs(days))
            {
                return dateTime.AddDaysOrMinValue((double)days);
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Safe addition 
        /// </summary>
        public static DateTime AddDaysOrMaxValue(this DateTime dateTime, double days)
        {
            try
            {
                // Any exception from AddDays, such as a result outside the DateTime range, becomes
                // MaxValue.
                return dateTime.AddDays(days);
            }
            catch
            {
                return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Safe subtraction 
        /// </summary>
        public static DateTime AddDaysOrMinValue(this DateTime dateTime, double days)
        {
            try
            {
                return dateTime.AddDays(days);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
    }
}
