// Stand-in for FluentScheduler's Schedule: a job and when it runs next. A schedule that is given no
// interval runs once, as soon as the manager starts; ToRunEvery(n).Weeks().On(day).At(h, m) runs weekly.
using System;

namespace FluentScheduler
{
    public class Schedule
    {
        internal readonly Action Job;
        internal Func<DateTime, DateTime?> NextRun = now => null;
        internal bool RunOnce = true;

        internal Schedule(Action job)
        {
            Job = job;
        }

        public TimeUnit ToRunEvery(int interval)
        {
            RunOnce = false;
            return new TimeUnit(this, interval);
        }
    }

    public class TimeUnit
    {
        private readonly Schedule schedule;
        private readonly int interval;

        internal TimeUnit(Schedule schedule, int interval)
        {
            this.schedule = schedule;
            this.interval = interval;
        }

        public WeeklyUnit Weeks()
        {
            return new WeeklyUnit(schedule, Math.Max(1, interval));
        }
    }

    public class WeeklyUnit
    {
        private readonly Schedule schedule;
        private readonly int weeks;
        private DayOfWeek day = DayOfWeek.Sunday;

        internal WeeklyUnit(Schedule schedule, int weeks)
        {
            this.schedule = schedule;
            this.weeks = weeks;
        }

        public WeeklyUnit On(DayOfWeek day)
        {
            this.day = day;
            return At(0, 0);
        }

        /// <summary>The next run is the first given weekday and time after now, then every <c>weeks</c> weeks.</summary>
        public WeeklyUnit At(int hours, int minutes)
        {
            schedule.NextRun = last =>
            {
                var next = last.Date.AddDays(((int)day - (int)last.DayOfWeek + 7) % 7).AddHours(hours).AddMinutes(minutes);
                return next > last ? next : next.AddDays(7 * weeks);
            };
            return this;
        }
    }
}
