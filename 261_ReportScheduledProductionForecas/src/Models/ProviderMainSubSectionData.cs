/*
 * Computes one block of scheduled-production figures, either for a single provider from its
 * appointments, schedule and goals, or for the whole practice by totalling the Main blocks of
 * provider data that is already built. Each constructor works out every number in locals, copies
 * them into the Value properties and then calls FillStrings, so each string property matches its
 * number at construction. The numeric properties are kept out of XML, and only the formatted
 * strings are serialized. Changing a Value property later does not refresh its string.
 */
using Report.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using static Rallato.Common.Helpers.DateTimeExtensions;

namespace Report.ScheduledProductionForecast.Models
{
	public class ProviderMainSubSectionData : ProviderSubSectionBase
	{
		protected ProviderMainSubSectionData() { }
		public ProviderMainSubSectionData(bool isInactive, DateTime startDate, DateTime endDate, DateTime today,
			IEnumerable<Appointment> appointments,
			Dictionary<DateTime, int> providerSchedule, Dictionary<DateTime, GoalVarianceAmount> goalsData)
		{
			var startRange = startDate;
			// For an inactive provider the range is cut back to today when today falls before
			// endDate, so later working days are not counted.
			var endRange = GetEndDate(isInactive, today, endDate);

			// Goals and working days are compared by whole months, from the start of startDate's
			// month to the end of endRange's month.
			var startMonth = startDate.MonthStart();
			var endMonth = endRange.MonthEnd();

			// Only schedule entries with a nonzero value inside the range count as working days;
			// this count is the divisor for the per-day amount.
			var workingDaysForAppointmentsValue =
				providerSchedule.Count(s => s.Value != 0 &&
					s.Key >= startRange && s.Key <= endRange);
			// Working days and goals are not filtered by date here, because
			// CalculateAverageOfAverageGoals applies the month window itself. Zero goals are
			// dropped, so a month with no goal falls out of the join but still counts in the month
			// divisor.
			var workingDays = providerSchedule
				.Where(s => s.Value != 0)
				.Select(w => (w.Key, w.Value));
			var goals = goalsData
				.Where(g => g.Value.GoalValue != 0m)
				.Select(g => (g.Key, g.Value.GoalValue));
			var scheduledAmountValue = appointments.Sum(a =>
				a.Date >= startRange && a.Date <= endDate ? a.Amount : 0m);
			// Divide gives 0 instead of throwing when there are no working days.
			var scheduledAmountPerDayValue = Divide(scheduledAmountValue, workingDaysForAppointmentsValue);
			// Calculate Goal Amount Per Day
			// Takes the average number of working days per month, times the average goal per day per month.
			// Determine goal amount per day per month, takes the (Scheduled and Working days per month).(Goals per month)
			var goalAmountPerDayValue = CalculateAverageOfAverageGoals(startMonth, endMonth, true, workingDays, goals);
			// Example: January goal 2,000 over 20 working days and February 1,800 over 18 give 100
			// each, averaged over two months to 100 a day. Scheduled 1,200 over 10 days gives 120,
			// so the variance is 20 and the ratio is 1.2.
			var variancePerDayValue = scheduledAmountPerDayValue - goalAmountPerDayValue;
			var scheduledPercentOfGoalPerDayValue = Divide(scheduledAmountPerDayValue, goalAmountPerDayValue);
			// Counts the same appointments that the amount sum includes, giving the divisor for
			// the per-appointment average.
			var numberOfScheduledAppointments = appointments.Count(a =>
				a.Date >= startRange && a.Date <= endDate);
			var scheduledAmountPerAppointmentValue = Divide(scheduledAmountValue, numberOfScheduledAppointments);

			WorkingDaysForAppointmentsValue = workingDaysForAppointmentsValue;
			ScheduledAmountValue = scheduledAmountValue;
			ScheduledAmountPerDayValue = scheduledAmountPerDayValue;
			GoalAmountPerDayValue = goalAmountPerDayValue;
			VariancePerDayValue = variancePerDayValue;
			ScheduledPercentOfGoalPerDayValue = scheduledPercentOfGoalPerDayValue;
			NumberOfScheduledAppointmentsValue = numberOfScheduledAppointments;
			ScheduledAmountPerAppointmentValue = scheduledAmountPerAppointmentValue;
			// Must run after every Value property is set, since it formats them.
			FillStrings();
		}
		/// <summary>
		/// Practice totals: providersData must already hold each provider's Main block, and working
		/// days come from the practice schedule, not from any provider's schedule.
		/// </summary>
		public ProviderMainSubSectionData(DateTime startRange, DateTime endRange,
			Dictionary<DateTime, int> practiceSchedule, IEnumerable<ProviderData> providersData)
		{
			var workingDaysForPeriod =
				practiceSchedule.Count(s => s.Value != 0 &&
					s.Key >= startRange && s.Key <= endRange);

			var workingDaysForAppointmentsValue = workingDaysForPeriod;
			var scheduledAmountValue = providersData.Sum(p => p.Main.ScheduledAmountValue);
			var scheduledAmountPerDayValue = Divide(scheduledAmountValue, workingDaysForPeriod);
			// The practice goal per day is the sum of each provider's goal per day. Example:
			// providers scheduled 1,500 and 500 over 10 practice days give 200 a day; goals of 120
			// and 60 give 180, so the variance is 20.
			var goalAmountPerDayValue = providersData.Sum(p => p.Main.GoalAmountPerDayValue);
			var variancePerDayValue = scheduledAmountPerDayValue - goalAmountPerDayValue;
			var scheduledPercentOfGoalPerDayValue = Divide(scheduledAmountPerDayValue, goalAmountPerDayValue);
			var numberOfScheduledAppointments = providersData.Sum(p => p.Main.NumberOfScheduledAppointmentsValue);
			// Per-appointment amount is recomputed from the practice totals rather than summed
			// across providers.
			var scheduledAmountPerAppointmentValue = Divide(scheduledAmountValue, numberOfScheduledAppointments);

			WorkingDaysForAppointmentsValue = workingDaysForAppointmentsValue;
			ScheduledAmountValue = scheduledAmountValue;
			ScheduledAmountPerDayValue = scheduledAmountPerDayValue;
			GoalAmountPerDayValue = goalAmountPerDayValue;
			VariancePerDayValue = variancePerDayValue;
			ScheduledPercentOfGoalPerDayValue = scheduledPercentOfGoalPerDayValue;
			NumberOfScheduledAppointmentsValue = numberOfScheduledAppointments;
			ScheduledAmountPerAppointmentValue = scheduledAmountPerAppointmentValue;
			FillStrings();
		}
		/// <summary>
		/// Each metric is a pair: the Value property holds the number for calculations and is
		/// ignored by XML, and the string property holds the text that is serialized.
		/// </summary>
		[XmlIgnore]
		public int WorkingDaysForAppointmentsValue { get; set; }
		public string WorkingDaysForAppointments { get; set; }

		[XmlIgnore]
		public decimal ScheduledAmountValue { get; set; }
		public string ScheduledAmount { get; set; }

		[XmlIgnore]
		public decimal ScheduledAmountPerDayValue { get; set; }
		public string ScheduledAmountPerDay { get; set; }

		[XmlIgnore]
		public decimal GoalAmountPerDayValue { get; set; }
		public string GoalAmountPerDay { get; set; }

		[XmlIgnore]
		public decimal VariancePerDayValue { get; set; }
		public string VariancePerDay { get; set; }

		[XmlIgnore]
		public decimal ScheduledPercentOfGoalPerDayValue { get; set; }
		public string ScheduledPercentOfGoalPerDay { get; set; }

		[XmlIgnore]
		public int NumberOfScheduledAppointmentsValue { get; set; }
		public string NumberOfScheduledAppointments { get; set; }

		[XmlIgnore]
		public decimal ScheduledAmountPerAppointmentValue { get; set; }
		public string ScheduledAmountPerAppointment { get; set; }

		/// <summary>
		/// Uses current-culture formats: N0 for counts, C for money, and P for the ratio, so 1.2
		/// shows as 120 percent.
		/// </summary>
		private void FillStrings()
		{
			WorkingDaysForAppointments = WorkingDaysForAppointmentsValue.ToString("N0");
			ScheduledAmount = ScheduledAmountValue.ToString("C");
			ScheduledAmountPerDay = ScheduledAmountPerDayValue.ToString("C");
			GoalAmountPerDay = GoalAmountPerDayValue.ToString("C");
			VariancePerDay = VariancePerDayValue.ToString("C");
			ScheduledPercentOfGoalPerDay = ScheduledPercentOfGoalPerDayValue.ToString("P");
			NumberOfScheduledAppointments = NumberOfScheduledAppointmentsValue.ToString("N0");
			ScheduledAmountPerAppointment = ScheduledAmountPerAppointmentValue.ToString("C");
		}
	}
}
