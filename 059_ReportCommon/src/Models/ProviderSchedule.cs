using System;
using System.Linq;

namespace Report.Common.Models
{
    /// <summary>
    /// A week of working hours: up to three start/end ranges a weekday, named as the practice schedule
    /// (PracticeSchedule) names them, so that a practice schedule copies into it property by property.
    /// </summary>
    public class ProviderSchedule
    {
        public TimeSpan Sunday_start_time1 { get; set; }

        public TimeSpan Sunday_end_time1 { get; set; }

        public TimeSpan Sunday_start_time2 { get; set; }

        public TimeSpan Sunday_end_time2 { get; set; }

        public TimeSpan Sunday_start_time3 { get; set; }

        public TimeSpan Sunday_end_time3 { get; set; }

        public TimeSpan Monday_start_time1 { get; set; }

        public TimeSpan Monday_end_time1 { get; set; }

        public TimeSpan Monday_start_time2 { get; set; }

        public TimeSpan Monday_end_time2 { get; set; }

        public TimeSpan Monday_start_time3 { get; set; }

        public TimeSpan Monday_end_time3 { get; set; }

        public TimeSpan Tuesday_start_time1 { get; set; }

        public TimeSpan Tuesday_end_time1 { get; set; }

        public TimeSpan Tuesday_start_time2 { get; set; }

        public TimeSpan Tuesday_end_time2 { get; set; }

        public TimeSpan Tuesday_start_time3 { get; set; }

        public TimeSpan Tuesday_end_time3 { get; set; }

        public TimeSpan Wednesday_start_time1 { get; set; }

        public TimeSpan Wednesday_end_time1 { get; set; }

        public TimeSpan Wednesday_start_time2 { get; set; }

        public TimeSpan Wednesday_end_time2 { get; set; }

        public TimeSpan Wednesday_start_time3 { get; set; }

        public TimeSpan Wednesday_end_time3 { get; set; }

        public TimeSpan Thursday_start_time1 { get; set; }

        public TimeSpan Thursday_end_time1 { get; set; }

        public TimeSpan Thursday_start_time2 { get; set; }

        public TimeSpan Thursday_end_time2 { get; set; }

        public TimeSpan Thursday_start_time3 { get; set; }

        public TimeSpan Thursday_end_time3 { get; set; }

        public TimeSpan Friday_start_time1 { get; set; }

        public TimeSpan Friday_end_time1 { get; set; }

        public TimeSpan Friday_start_time2 { get; set; }

        public TimeSpan Friday_end_time2 { get; set; }

        public TimeSpan Friday_start_time3 { get; set; }

        public TimeSpan Friday_end_time3 { get; set; }

        public TimeSpan Saturday_start_time1 { get; set; }

        public TimeSpan Saturday_end_time1 { get; set; }

        public TimeSpan Saturday_start_time2 { get; set; }

        public TimeSpan Saturday_end_time2 { get; set; }

        public TimeSpan Saturday_start_time3 { get; set; }

        public TimeSpan Saturday_end_time3 { get; set; }

        /// <summary>
        /// The three ranges of the day's weekday; a range whose end is not after its start adds nothing.
        /// </summary>
        public (TimeSpan Start, TimeSpan End)[] GetRanges(DayOfWeek day)
        {
            switch (day)
            {
                case DayOfWeek.Sunday: return new[] { (Sunday_start_time1, Sunday_end_time1), (Sunday_start_time2, Sunday_end_time2), (Sunday_start_time3, Sunday_end_time3) };
                case DayOfWeek.Monday: return new[] { (Monday_start_time1, Monday_end_time1), (Monday_start_time2, Monday_end_time2), (Monday_start_time3, Monday_end_time3) };
                case DayOfWeek.Tuesday: return new[] { (Tuesday_start_time1, Tuesday_end_time1), (Tuesday_start_time2, Tuesday_end_time2), (Tuesday_start_time3, Tuesday_end_time3) };
                case DayOfWeek.Wednesday: return new[] { (Wednesday_start_time1, Wednesday_end_time1), (Wednesday_start_time2, Wednesday_end_time2), (Wednesday_start_time3, Wednesday_end_time3) };
                case DayOfWeek.Thursday: return new[] { (Thursday_start_time1, Thursday_end_time1), (Thursday_start_time2, Thursday_end_time2), (Thursday_start_time3, Thursday_end_time3) };
                case DayOfWeek.Friday: return new[] { (Friday_start_time1, Friday_end_time1), (Friday_start_time2, Friday_end_time2), (Friday_start_time3, Friday_end_time3) };
                case DayOfWeek.Saturday: return new[] { (Saturday_start_time1, Saturday_end_time1), (Saturday_start_time2, Saturday_end_time2), (Saturday_start_time3, Saturday_end_time3) };
                default: return new (TimeSpan, TimeSpan)[0];
            }
        }

        /// <summary>
        /// The scheduled minutes of the day's weekday.
        /// </summary>
        public double TotalMinutes(DateTime day)
        {
            return GetRanges(day.DayOfWeek).Where(r => r.End > r.Start).Sum(r => (r.End - r.Start).TotalMinutes);
        }
    }
}
