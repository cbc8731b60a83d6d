/*
 * Holds one day's goal-versus-scheduled production figures, or a total summed over several days,
 * together with scheduled and unscheduled time. Each figure is stored twice: as a raw value and as
 * a preformatted string for XML output. One constructor builds a row from a goal and an amount.
 * Another sums existing rows, and another works the times out from appointments and provider
 * working-minute sets. The ScheduledTime and NotScheduledTime setters keep private TimeSpan copies
 * in step, and the explicit IDailyAnalysisDataSource members expose those copies plus the base
 * class amount and goal.
 */
using Report.Common.Helpers;
using Report.Common.Models;
using Report.Common.Extentions;
using Report.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Report.ScheduledProductionForecast.Models
{
    public class DailyGoalData : GoalVarianceAmount, IDailyAnalysisDataSource
    {
        public DailyGoalData()
        {
        }

        public DailyGoalData(decimal goal, decimal amount, DateTime date) : base(new decimal?(goal), amount)
        {
            // A zero goal gives 0 rather than a division error. For example, goal 2000 and amount
            // 1500 give 0.75, which is shown as a percentage with one decimal place.
            PercentOfGoalAmount = (goal == 0m) ? 0m : (amount / goal);
            PercentOfGoal = PercentOfGoalAmount.ToString("P1");
            DateValue = date;
            Date = DateValue.ToString("d");
            AppointmentsValue = 0;
            Appointments = 0.ToString("N0");
            // Both times are assigned through their properties so the TimeSpan copies are set as
            // well; the setters read value.TotalMinutes, so a null here would throw.
            ScheduledTime = new TimeData();
            NotScheduledTime = new TimeData();
        }

        /// <summary>
        /// Totals a set of daily rows: goal and amount are summed through the chained constructor,
        /// and the date is DateTime.MaxValue rather than a real day. An empty collection yields all
        /// zeros and a 0 percentage.
        /// </summary>
        public DailyGoalData(IReadOnlyCollection<DailyGoalData> dailyGoals, byte unit) : this(dailyGoals.Sum((DailyGoalData d) => d.GoalValue), dailyGoals.Sum((DailyGoalData d) => d.AmountValue), DateTime.MaxValue)
        {
            int appointmentCount = dailyGoals.Sum((DailyGoalData d) => d.AppointmentsValue);
            AppointmentsValue = appointmentCount;
            Appointments = appointmentCount.ToString("N0");
            int scheduledMinutes = dailyGoals.Sum((DailyGoalData d) => d.ScheduledTime.TotalMinutes);
            TimeSpanString scheduledSpan = new TimeSpanString(scheduledMinutes, true);
            ScheduledTime = new TimeData(scheduledSpan, scheduledMinutes, unit);
            int notScheduledMinutes = dailyGoals.Sum((DailyGoalData d) => d.NotScheduledTime.TotalMinutes);
            TimeSpanString notScheduledSpan = new TimeSpanString(notScheduledMinutes, true);
            NotScheduledTime = new TimeData(notScheduledSpan, notScheduledMinutes, unit);
            // The total is flagged as not full production if at least one day in the set was
            // flagged.
            IsNotFullProduction = dailyGoals.Any((DailyGoalData g) => g.IsNotFullProduction);
            // Replaces the one-decimal string set by the chained constructor with the default "P"
            // format.
            PercentOfGoal = PercentOfGoalAmount.ToString("P");
        }

        public DailyGoalData(DateTime date) : this(0m, 0m, date)
        {
        }

        /// <summary>
        /// Uses the parameterless base constructor, so goal, amount, date and percentage stay at
        /// their defaults here. goalVarianceAmount is read only for the full-production test.
        /// </summary>
        public DailyGoalData(IEnumerable<Appointment> dateAppointments, IEnumerable<Provider> selectedProviders, IEnumerable<WeekSchedule> weeks, WeekSchedule defaultWeek, IEnumerable<WeekSchedule> customWeeks, DateTime apptDay, DateTime today, GoalVarianceAmount goalVarianceAmount, IDailyScheduleService dailyScheduleService, bool includeDoubleTime)
        {
            bool fullyBooked = true;
            // Inactive providers are dropped only for days after today; for past days and today,
            // every selected provider counts. The query is deferred and is enumerated again by Any
            // below.
            IEnumerable<Provider> source = from p in selectedProviders
                                           where !p.IsInactive || apptDay <= today
                                           select p;
            int totalWorkingMinutes = 0;
            int totalScheduledMinutes = 0;
            AppointmentsValue = dateAppointments.Count<Appointment>();
            Appointments = AppointmentsValue.ToString("N0");
            foreach (Provider provider in source)
            {
                // Working minutes come from this provider's week schedules (matched by provider
                // Id), the default week and the custom weeks.
                HashSet<short> workingMinutes = dailyScheduleService.GetWorkingMinutes(apptDay, from w in weeks
                                                                                                where w.Id == provider.Id
                                                                                                select w, defaultWeek, customWeeks);
                totalWorkingMinutes += workingMinutes.Count;
                List<Appointment> list = (from a in dateAppointments
                                          where a.Provider == provider.Id
                                          select a).ToList<Appointment>();
                // A set of distinct minute slots covered by this provider's appointments; it
                // drives the fully-booked check below.
                HashSet<short> scheduledMinutes = list.GetAppointmentsSchedule();
                // With double time included, the total uses GetMinutesIncludeDoubleTime instead of
                // the count of distinct slots in the set.
                totalScheduledMinutes += (includeDoubleTime ? list.GetMinutesIncludeDoubleTime() : scheduledMinutes.Count);
                // Once any provider has a working minute with no appointment covering it, the day
                // as a whole is not fully booked.
                if (fullyBooked && !workingMinutes.All((short m) => scheduledMinutes.Contains(m)))
                {
                    fullyBooked = false;
                }
            }
            // True only when at least one provider remains, every provider is fully booked, and
            // the amount is still below goal. For example, fully booked with 1800 against a goal
            // of 2000 sets the flag.
            if (source.Any<Provider>() & fullyBooked && goalVarianceAmount.AmountValue < goalVarianceAmount.GoalValue)
            {
                IsNotFullProduction = true;
            }
            TimeSpanString scheduledSpan = new TimeSpanString(totalScheduledMinutes, true);
            ScheduledTime = new TimeData(scheduledSpan, totalScheduledMinutes, defaultWeek.TimeUnit);
            // Can go negative when scheduled minutes exceed working minutes. For example, 480
            // working and 500 scheduled give -20.
            int notScheduledMinutes = totalWorkingMinutes - totalScheduledMinutes;
            TimeSpanString notScheduledSpan = new TimeSpanString(notScheduledMinutes, true);
            NotScheduledTime = new TimeData(notScheduledSpan, notScheduledMinutes, defaultWeek.TimeUnit);
        }

        [XmlIgnore]
        public DateTime DateValue { get; set; }

        public string Date { get; set; }

        public decimal PercentOfGoalAmount { get; set; }

        public string PercentOfGoal { get; set; }

        [XmlIgnore]
        public int AppointmentsValue { get; set; }

        public string Appointments { get; set; }

        /// <summary>
        /// Assigning also refreshes _scheduled, which IDailyAnalysisDataSource.Scheduled returns;
        /// the value must not be null.
        /// </summary>
        public TimeData ScheduledTime
        {
            get
            {
                return _scheduledTime;
            }
            set
            {
                _scheduledTime = value;
                _scheduled = TimeSpan.FromMinutes((double)value.TotalMinutes);
            }
        }

        public TimeData NotScheduledTime
        {
            get
            {
                return _notScheduledTime;
            }
            set
            {
                _notScheduledTime = value;
                _notScheduled = TimeSpan.FromMinutes((double)value.TotalMinutes);
            }
        }

        public bool IsNotFullProduction { get; set; }

        /// <summary>
        /// False only when goal and amount are zero in the base class and there are no appointments
        /// and no scheduled or unscheduled minutes.
        /// </summary>
        [XmlIgnore]
        public bool HasAnyData
        {
            get
            {
                return !base.IsZero || AppointmentsValue != 0 || ScheduledTime.TotalMinutes != 0 || NotScheduledTime.TotalMinutes != 0;
            }
        }

        TimeSpan IDailyAnalysisDataSource.Scheduled
        {
            get
            {
                return _scheduled;
            }
        }

        TimeSpan IDailyAnalysisDataSource.NotScheduled
        {
            get
            {
                return _notScheduled;
            }
        }

        decimal IDailyAnalysisDataSource.ScheduledAmount
        {
            get
            {
                return base.AmountValue;
            }
        }

        decimal IDailyAnalysisDataSource.GoalAmount
        {
            get
            {
                return base.GoalValue;
            }
        }

        private TimeSpan _scheduled;
        private TimeSpan _notScheduled;
        private TimeData _scheduledTime;
        private TimeData _notScheduledTime;
    }
}
