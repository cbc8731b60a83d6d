/*
 * Works out a provider's hour-based figures: working, scheduled and unscheduled hours, scheduled
 * amount per working hour, average goal per hour, their variance, and potential production for
 * unscheduled hours. A second constructor combines these figures across providers. Both store raw
 * values and then call FillStrings(3).
 */
using Rallato.Common.Helpers;
using Report.Common.Extentions;
using Report.Common.Helpers;
using Report.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.ScheduledProductionForecast.Models
{
    public class ProviderHoursSubSectionData : ProviderTimeSubSectionData
    {
        public ProviderHoursSubSectionData()
        {
        }

        public ProviderHoursSubSectionData(IEnumerable<ProviderData> providersData)
        {
            // Hours and per-hour amounts are summed across providers, but not-scheduled hours and
            // variance are worked out again from those sums.
            WorkingTimeForAppointmentsValue = providersData.Sum((ProviderData p) => p.Hours.WorkingTimeForAppointmentsValue);
            TimeScheduledValue = providersData.Sum((ProviderData p) => p.Hours.TimeScheduledValue);
            TimeNotScheduledValue = WorkingTimeForAppointmentsValue - TimeScheduledValue;
            ScheduledAmountPerWorkingTimePerAppointmentValue = providersData.Sum((ProviderData p) => p.Hours.ScheduledAmountPerWorkingTimePerAppointmentValue);
            GoalAmountPerTimeValue = providersData.Sum((ProviderData p) => p.Hours.GoalAmountPerTimeValue);
            VariancePerTimeValue = ScheduledAmountPerWorkingTimePerAppointmentValue - GoalAmountPerTimeValue;
            PotentialProductionForTimeNotScheduledValue = providersData.Sum((ProviderData p) => p.Hours.PotentialProductionForTimeNotScheduledValue);
            FillStrings(3);
        }

        public ProviderHoursSubSectionData(bool isInactive, DateTime startDate, DateTime endDate, DateTime today, IEnumerable<Appointment> appointments, Dictionary<DateTime, int> providerSchedule, Dictionary<DateTime, GoalVarianceAmount> goalsData, decimal scheduledAmountValue, bool includeDoubleTime)
        {
            DateTime startRange = startDate;
            // Hours and appointments are limited to startRange..endRange; start and end widen that
            // to whole months and are used only for goal averaging.
            DateTime endRange = GetEndDate(isInactive, today, endDate);
            DateTime start = startDate.MonthStart();
            DateTime end = endRange.MonthEnd();
            // Sums the schedule minutes of days inside the range and converts them to hours. For
            // example, 9600 minutes give 160 hours.
            double workingHours = providerSchedule.Sum(kv => (kv.Key >= startRange && kv.Key <= endRange) ? kv.Value : 0.0) / 60.0;
            IEnumerable<Appointment> filteredAppointments = from a in appointments
                                                            where a.Date >= startRange && a.Date <= endRange
                                                            select a;
            // Appointment minutes in the range, with or without double time, converted to hours.
            double scheduledHours = filteredAppointments.GetMinutes(includeDoubleTime) / 60.0;
            // Can be negative when scheduled hours exceed working hours.
            double notScheduledHours = workingHours - scheduledHours;
            // Scheduled amount per working hour through the base Divide helper. For example, 12000
            // over 160 hours gives 75.
            decimal scheduledAmountPerHour = ProviderTimeSubSectionData.Divide(scheduledAmountValue, Convert.ToDecimal(workingHours));
            // Days with zero working minutes and goals of zero are left out before the goal
            // average is taken.
            IEnumerable<(DateTime, int)> workingDays = from w in providerSchedule
                                                  where w.Value != 0
                                                  select new ValueTuple<DateTime, int>(w.Key, w.Value);
            IEnumerable<(DateTime, decimal)> goals = from g in goalsData
                                                       where g.Value.GoalValue != 0m
                                                       select new ValueTuple<DateTime, decimal>(g.Key, g.Value.GoalValue);
            decimal goalAmountPerHour = ProviderTimeSubSectionData.CalculateAverageOfAverageGoals(start, end, false, workingDays, goals);
            WorkingTimeForAppointmentsValue = workingHours;
            TimeScheduledValue = scheduledHours;
            TimeNotScheduledValue = notScheduledHours;
            ScheduledAmountPerWorkingTimePerAppointmentValue = scheduledAmountPerHour;
            GoalAmountPerTimeValue = goalAmountPerHour;
            VariancePerTimeValue = scheduledAmountPerHour - goalAmountPerHour;
            // Unscheduled hours times the goal per hour. For example, 40 hours at 75 gives 3000;
            // negative unscheduled hours give a negative potential.
            PotentialProductionForTimeNotScheduledValue = Convert.ToDecimal(notScheduledHours) * goalAmountPerHour;
            FillStrings(3);
        }
    }
}
