/*
 * Holds one provider's goal and amount totals for a month, the count of working days in the given
 * schedule, and the per-day figures derived from them. The second constructor totals such records
 * into a practice row.
 */
using Report.Common.Models;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Report.ScheduledProductionForecast.Models
{
	public class ProviderMonthlyGoalData : GoalVarianceAmount
	{
		protected ProviderMonthlyGoalData() { }
		public ProviderMonthlyGoalData(string provider, Dictionary<System.DateTime, int> providerSchedule, IEnumerable<GoalVarianceAmount> providerGoals) :
			base(providerGoals.Sum(g => g.GoalValue), providerGoals.Sum(g => g.AmountValue))
		{
			ProviderId = provider;
			// A day counts only if its schedule value is nonzero. With no such days, Daily stays
			// zero instead of dividing by zero. Example: goal 3,000 and amount 2,400 over 20 days
			// give 150 and 120 a day.
			DaysValue = providerSchedule.Count(s => s.Value != 0);
			Days = DaysValue.ToString("N0");
			var daily = new GoalVarianceAmount(0m, 0m);
			if (DaysValue != 0)
			{
				daily = new GoalVarianceAmount(
					GoalValue / DaysValue,
					AmountValue / DaysValue);
			}

			Daily = daily;
			HasGoal = providerGoals.Any(g => g.HasGoal);
		}
		public ProviderMonthlyGoalData(IEnumerable<ProviderMonthlyGoalData> monthlyProviders,
			Dictionary<System.DateTime, int> practiceSchedule) :
			base(monthlyProviders.Sum(p => p.GoalValue), monthlyProviders.Sum(p => p.AmountValue))
		{
			DaysValue = practiceSchedule.Count(s => s.Value != 0);
			Days = DaysValue.ToString("N0");
			// The practice daily figures are sums of the providers' daily figures, not totals
			// divided by practice days. ProviderId and HasGoal are left unset.
			Daily = new GoalVarianceAmount(
				monthlyProviders.Sum(p => p.Daily.GoalValue),
				monthlyProviders.Sum(p => p.Daily.AmountValue));
		}

		public string ProviderId { get; set; }
		[XmlIgnore]
		public int DaysValue { get; set; }
		public string Days { get; set; }
		public GoalVarianceAmount Daily { get; set; }
		public bool HasAnyData => DaysValue != 0 || !IsZero;
	}
}
