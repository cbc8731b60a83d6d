using System;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// Times of day and ages as the reports show them (the Daily Huddle, 058).
    /// </summary>
    public static partial class DateUtilities
    {
        /// <summary>A time of day as "h:mm AM/PM", e.g. 14:05 gives "2:05 PM".</summary>
        public static string TimeSpanToString(TimeSpan time)
        {
            return DateTime.Today.Add(time).ToString("h:mm tt", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The whole years, months and days from the earlier date to the later one.</summary>
        public static void DateTimeDifference(DateTime date1, DateTime date2, out int years, out int months, out int days)
        {
            DateTime from = date1 < date2 ? date1.Date : date2.Date;
            DateTime to = date1 < date2 ? date2.Date : date1.Date;
            int totalMonths = (to.Year - from.Year) * 12 + to.Month - from.Month;
            if (to.Day < from.Day)
                totalMonths--;
            years = totalMonths / 12;
            months = totalMonths % 12;
            days = (to - from.AddMonths(totalMonths)).Days;
        }
    }
}
