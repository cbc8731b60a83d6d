/*
 * Shared helpers for the provider sections: a division that yields zero instead of failing, the
 * end date used for inactive providers, and the month-by-month goal average.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static Rallato.Common.Helpers.DateTimeExtensions;

namespace Report.ScheduledProductionForecast.Models
{
	public abstract class ProviderSubSectionBase
	{
		/// <summary>
		/// Returns 0 when either side is 0, so an empty range or a missing goal gives 0 rather than
		/// an exception.
		/// </summary>
		protected static decimal Divide(decimal numerator, decimal denominator) =>
			numerator == 0m || denominator == 0m ? 0m :
				numerator / denominator;

		protected DateTime GetEndDate(bool isInactive, DateTime today, DateTime endDate) =>
			!isInactive ? endDate : today > endDate ? endDate : today;

		/// <summary>
		/// Groups goals and working days by month start and inner-joins them, so a month missing
		/// either side drops out. Each month's goal is divided by its day count when isDay is set,
		/// or else by hours (minutes over 60). The sum is divided by the number of months that
		/// EachMonthTo yields; for example, 100 and 50 a day over three months gives 50.
		/// </summary>
		protected static decimal CalculateAverageOfAverageGoals(DateTime startMonth, DateTime endMonth, bool isDay,
			IEnumerable<(DateTime, int)> workingDays, IEnumerable<(DateTime, decimal)> goals) =>
		goals
			.Where(g => g.Item1 <= endMonth && g.Item1 >= startMonth)
			.GroupBy(g => new DateTime(g.Item1.Year, g.Item1.Month, 1))
			.Select(g => (g.Key, g.Sum(d => d.Item2)))
			.Join(workingDays
				.Where(w => w.Item1 <= endMonth && w.Item1 >= startMonth)
				.GroupBy(w => new DateTime(w.Item1.Year, w.Item1.Month, 1))
				.Select(w =>
					(w.Key, w.Sum(d => isDay ? 1 : d.Item2 / 60d))),
				g => g.Item1, m => m.Item1, (g, m) => (g.Item1, g.Item2 / Convert.ToDecimal(m.Item2)))
			.Sum(a => a.Item2) / startMonth.EachMonthTo(endMonth).Count();
	}
}
