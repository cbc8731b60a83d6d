/*
 * Translates between DateRange presets and concrete from/to dates measured from a replaceable
 * today. DatesToDateRange names the preset that two dates match, and DateRangeToDates builds the
 * dates for a preset. PrevDates and NextDates move a range one period back or forward while
 * keeping its preset's shape. Custom ranges move by their length in days. Week, month and year
 * boundaries come from the Rallato.Common.Helpers date extensions.
 */
using System;
using System.Linq;
using Rallato.Common.Helpers;

namespace Rallato.Controls.WPF.Custom.Common
{
	public class DateRangeCalculator
	{
		/// <summary>
		/// Assign a fixed date here to make every preset calculation repeatable.
		/// </summary>
		public Func<DateTime> GetToday { get; set; } = () => DateTime.Today;

		/// <summary>
		/// Checks run in a fixed order and the first match wins, so a range that satisfies both
		/// Today and MonthToDate is reported as Today. Equality includes the time of day, and
		/// DateTime.Today is midnight, so dates carrying a time fail the today and
		/// today-plus-offset checks. Pairs that match nothing become Custom.
		/// </summary>
		public DateRange DatesToDateRange(DateTime from, DateTime to)
		{
			var today = GetToday();
			if (from == to && from == today)
				return DateRange.Today;
			if (from == to && from == today.AddDays(-1))
				return DateRange.Yesterday;
			if (from == today.WeekStart() && to == today)
				return DateRange.WeekToDate;
			if (from == today.MonthStart() && to == today)
				return DateRange.MonthToDate;
			if (from == today.PrevYearStart(0) && to == today)
				return DateRange.YearToDate;
			if (from == today.PrevWeekStart() && to == today.PrevWeekEnd())
				return DateRange.LastWeek;
			if (from == today.PrevMonthStart() && to == today.PrevMonthEnd())
				return DateRange.LastMonth;
			if (from == today.PrevYearStart() && to == today.PrevYearEnd())
				return DateRange.LastYear;
			// NextYear is matched with the same PrevYearStart(-1)/PrevYearEnd(-1) pair that
			// DateRangeToDates returns for it.
			if (from == today.PrevYearStart(-1) && to == today.PrevYearEnd(-1))
				return DateRange.NextYear;
			// Both ends count, so Last7Days spans eight calendar days, e.g. today 15 May gives 8
			// to 15 May.
			if (from == today.AddDays(-7) && to == today)
				return DateRange.Last7Days;
			if (to == today.AddDays(7) && from == today)
				return DateRange.Next7Days;
			if (from == today.AddDays(-30) && to == today)
				return DateRange.Last30Days;
			if (to == today.AddDays(30) && from == today)
				return DateRange.Next30Days;
			if (from == today.AddYears(-1) && to == today)
				return DateRange.TheLastYear;
			if (to == today.AddYears(1) && from == today)
				return DateRange.TheNextYear;
			if (from == today.AddMonths(-3) && to == today)
				return DateRange.Last3Months;
			if (to == today.AddMonths(3) && from == today)
				return DateRange.Next3Months;
			if (from == today.AddMonths(-6) && to == today)
				return DateRange.Last6Months;
			if (to == today.AddMonths(6) && from == today)
				return DateRange.Next6Months;
			return DateRange.Custom;
		}

		/// <summary>
		/// Builds the dates each preset stands for, starting from today. Because of the first-match
		/// order in DatesToDateRange, reading these dates back can give an earlier-checked preset.
		/// </summary>
		public (DateTime from, DateTime to) DateRangeToDates(DateRange dateRange)
		{
			var today = GetToday();
			switch (dateRange) {
			case DateRange.Today:
				return (from: today, to: today);
			case DateRange.Yesterday:
				return (from: today.AddDays(-1), to: today.AddDays(-1));
			case DateRange.WeekToDate:
				return (from: today.WeekStart(), to: today);
			case DateRange.MonthToDate:
				return (from: today.MonthStart(), to: today);
			case DateRange.YearToDate:
				return (from: today.PrevYearStart(0), to: today);
			case DateRange.LastWeek:
				return (from: today.PrevWeekStart(), to: today.PrevWeekEnd());
			case DateRange.LastMonth:
				return (from: today.PrevMonthStart(), to: today.PrevMonthEnd());
			case DateRange.LastYear:
				return (from: today.PrevYearStart(), to: today.PrevYearEnd());
			case DateRange.Last7Days:
				return (from: today.AddDays(-7), to: today);
			case DateRange.Last30Days:
				return (from: today.AddDays(-30), to: today);
			case DateRange.Last3Months:
				return (from: today.AddMonths(-3), to: today);
			case DateRange.Last6Months:
				return (from: today.AddMonths(-6), to: today);
			case DateRange.TheLastYear:
				return (from: today.AddYears(-1), to: today);
			case DateRange.NextYear:
				return (from: today.PrevYearStart(-1), to: today.PrevYearEnd(-1));
			case DateRange.Next7Days:
				return (from: today, to: today.AddDays(7));
			case DateRange.Next30Days:
				return (from: today, to: today.AddDays(30));
			case DateRange.Next3Months:
				return (from: today, to: today.AddMonths(3));
			case DateRange.Next6Months:
				return (from: today, to: today.AddMonths(6));
			case DateRange.TheNextYear:
				return (from: today, to: today.AddYears(1));
			// Custom and any unlisted value fall back to yesterday through today.
			case DateRange.Custom:
			default:
				var yesterday = today.AddDays(-1);
				return (from: yesterday, to: today);
			}
		}

		/// <summary>
		/// Steps a range one period back. Period-anchored presets rebuild from the shifted to, so
		/// MonthToDate 1–15 May becomes the MonthStart() of 15 April through 15 April.
		/// </summary>
		public (DateTime from, DateTime to) PrevDates(DateTime from, DateTime to, DateRange dateRange)
		{
			switch (dateRange) {
			case DateRange.Today:
			case DateRange.Yesterday:
				return (from: from.AddDays(-1), to: to.AddDays(-1));
			case DateRange.WeekToDate:
				return (from: to.AddDays(-7).WeekStart(), to: to.AddDays(-7));
			case DateRange.LastWeek:
				return (from: to.AddDays(-7).WeekStart(), to: to.AddDays(-7).WeekEnd());
			case DateRange.Last7Days:
			case DateRange.Next7Days:
				return (from: from.AddDays(-7), to: to.AddDays(-7));
			case DateRange.MonthToDate:
				// AddMonths clamps to the shorter month, e.g. a to of 31 March gives 28 February
				// in a non-leap year.
				return (from: to.AddMonths(-1).MonthStart(), to: to.AddMonths(-1));
			case DateRange.LastMonth:
				return (from: to.AddMonths(-1).MonthStart(), to: to.AddMonths(-1).MonthEnd());
			case DateRange.YearToDate:
				return (from: to.AddYears(-1).PrevYearStart(0), to: to.AddYears(-1));
			case DateRange.LastYear:
			case DateRange.NextYear:
				// LastYear and NextYear both move to the year before to, spanning PrevYearStart(0)
				// to PrevYearEnd(0) of that date.
				return (from: to.AddYears(-1).PrevYearStart(0), to: to.AddYears(-1).PrevYearEnd(0));
			case DateRange.Last30Days:
			case DateRange.Next30Days:
				return (from: from.AddDays(-30), to: to.AddDays(-30));
			case DateRange.Last3Months:
			case DateRange.Next3Months:
				return (from: from.AddMonths(-3), to: to.AddMonths(-3));
			case DateRange.Last6Months:
			case DateRange.Next6Months:
				return (from: from.AddMonths(-6), to: to.AddMonths(-6));
			case DateRange.TheLastYear:
			case DateRange.TheNextYear:
				return (from: from.AddYears(-1), to: to.AddYears(-1));
			case DateRange.Custom:
			default:
				// Custom moves by its span. For example, 1–10 May has a 9-day span and becomes 22
				// April–1 May, so the new to lands on the old from. A one-day range moves by one
				// day.
				var dateDifference = GetDatesDifference(from, to);
				return (from: from.AddDays(-dateDifference), to: to.AddDays(-dateDifference));
			}
		}

		/// <summary>
		/// Forward counterpart of PrevDates, with every offset's sign flipped and keyed on the same
		/// presets.
		/// </summary>
		public (DateTime from, DateTime to) NextDates(DateTime from, DateTime to, DateRange dateRange)
		{
			switch (dateRange) {
			case DateRange.Today:
			case DateRange.Yesterday:
				return (from: from.AddDays(1), to: to.AddDays(1));
			case DateRange.WeekToDate:
				return (from: to.AddDays(7).WeekStart(), to: to.AddDays(7));
			case DateRange.LastWeek:
				return (from: to.AddDays(7).WeekStart(), to: to.AddDays(7).WeekEnd());
			case DateRange.Last7Days:
			case DateRange.Next7Days:
				return (from: from.AddDays(7), to: to.AddDays(7));
			case DateRange.MonthToDate:
				return (from: to.AddMonths(1).MonthStart(), to: to.AddMonths(1));
			case DateRange.LastMonth:
				return (from: to.AddMonths(1).MonthStart(), to: to.AddMonths(1).MonthEnd());
			case DateRange.YearToDate:
				return (from: to.AddYears(1).PrevYearStart(0), to: to.AddYears(1));
			case DateRange.LastYear:
			case DateRange.NextYear:
				return (from: to.AddYears(1).PrevYearStart(0), to: to.AddYears(1).PrevYearEnd(0));
			case DateRange.Last30Days:
			case DateRange.Next30Days:
				return (from: from.AddDays(30), to: to.AddDays(30));
			case DateRange.Last3Months:
			case DateRange.Next3Months:
				return (from: from.AddMonths(3), to: to.AddMonths(3));
			case DateRange.Last6Months:
			case DateRange.Next6Months:
				return (from: from.AddMonths(6), to: to.AddMonths(6));
			case DateRange.TheLastYear:
			case DateRange.TheNextYear:
				return (from: from.AddYears(1), to: to.AddYears(1));
			case DateRange.Custom:
			default:
				var dateDifference = GetDatesDifference(from, to);
				return (from: from.AddDays(dateDifference), to: to.AddDays(dateDifference));
			}
		}

		/// <summary>
		/// TimeSpan.Days truncates partial days. The floor of 1 also covers a to earlier than from,
		/// e.g. from 5 May and to 3 May give 1.
		/// </summary>
		private int GetDatesDifference(DateTime from, DateTime to)
		{
			return Math.Max((to - from).Days, 1);
		}
	}
}
