using System;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep.Practice
{
    /// <summary>
    /// A provider's default working week (admin.providerschedule): the same three start/end ranges a
    /// weekday as the practice schedule, for one provider.
    /// </summary>
    public class ProviderSchedule : PracticeSchedule
    {
        [ColumnMapping("provider_id")]
        public string Provider_id { get; set; }

        /// <summary>The provider's default week, or null when the provider has none.</summary>
        public static ProviderSchedule GetDefaultProviderSchedule(Connection con, string providerId)
        {
            return con.ExecuteSQLQuerySelect<ProviderSchedule>(
                "select * from admin.providerschedule where provider_id = ?",
                new SPParamTuple("@providerId", providerId)).FirstOrDefault();
        }

        /// <summary>Minutes scheduled on theDay's weekday (a closed day: 0).</summary>
        public decimal TotalMinutes(DateTime theDay)
        {
            if (!PracticeOpenOnDay(theDay))
                return 0;
            string day = theDay.DayOfWeek.ToString();
            decimal total = 0;
            for (int i = 1; i <= 3; i++)
            {
                var start = (TimeSpan)GetType().GetProperty(day + "_start_time" + i).GetValue(this);
                var end = (TimeSpan)GetType().GetProperty(day + "_end_time" + i).GetValue(this);
                total += (end.Hours * 60 + end.Minutes) - (start.Hours * 60 + start.Minutes);
            }
            return total;
        }
    }
}
