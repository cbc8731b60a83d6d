using Rallato.Common.Helpers;
using Newtonsoft.Json;
using Report.Common.Models;
using Report.Common.Services;
using System;
using System.Runtime.Serialization;

namespace Report.ScheduledProductionForecast.Models
{
	/// <summary>
	/// Saved settings for the report; the range dates are not persisted and are rebuilt from the
	/// defaults.
	/// </summary>
	public class ReportTheme : ReportThemeBase
	{
		/// <summary>
		/// Delegates so that the default is computed on each call from the current day, not once
		/// when the object is made.
		/// </summary>
		private readonly Func<DateTime> _rangeStartDateDefault = () => DateTime.Today.NextWeekStart();
		private readonly Func<DateTime> _rangeEndDateDefault = () => DateTime.Today.NextWeekEnd();
		public ReportTheme()
		{
			DateRange = DateRangeDefault;
			RangeStartDate = _rangeStartDateDefault();
			RangeEndDate = _rangeEndDateDefault();

			AreProviderSectionsIncluded = true;
			AreMonthlyGoalsIncluded = true;
			IsScheduledVsNotScheduledChartIncluded = true;
			IsScheduledVsGoalChartIncluded = true;
			IsProviderGoalsComparisonChartIncluded = true;
			IsDoubleTimeIncluded = false;
		}
		public override Rallato.Common.Interfaces.Settings.IThemeEngineTheme GetDefaultTheme() => new ReportTheme();

		public string[] Providers { get; set; }
		public bool HideInactive { get; set; }

		/// <summary>
		/// Excluded from JSON and data contracts, so a manual range does not survive a save and
		/// reload.
		/// </summary>
		[JsonIgnore]
		[IgnoreDataMember]
		public DateTime RangeStartDate { get; set; }
		[JsonIgnore]
		[IgnoreDataMember]
		public DateTime RangeEndDate { get; set; }
		public FilterFutureDateRange DateRange { get; set; }
		public bool UseManualRange { get; set; }
		public bool AreProviderSectionsIncluded { get; set; }
		public bool AreMonthlyGoalsIncluded { get; set; }
		public bool IsScheduledVsNotScheduledChartIncluded { get; set; }
		public bool IsScheduledVsGoalChartIncluded { get; set; }
		public bool IsProviderGoalsComparisonChartIncluded { get; set; }
		public bool IsDoubleTimeIncluded { get; set; }

		/// <summary>
		/// With a manual range the saved preset becomes NextWeek; otherwise the dates are put back to
		/// next week's range.
		/// </summary>
		public override void OnSave()
		{
			base.OnSave();

			// Save the new DateRange settings
			if (UseManualRange)
			{
				// Overrides the saved DateRange with NextWeek, the preset of the default range
				DateRange = FilterFutureDateRange.NextWeek;
			}
			else
			{
				// Resets the PeriodRange to the default window, just in case the client is just dealing with fixed time frames
				RangeStartDate = _rangeStartDateDefault();
				RangeEndDate = _rangeEndDateDefault();
			}
		}
		/// <summary>
		/// Only a theme with no BasedOn gets its dates reset to next week's range on load.
		/// </summary>
		public override void OnLoad()
		{
			base.OnLoad();

			// Load the appropriate RangeDates
			if (BasedOn == null)
			{
				// Resets the PeriodRange to the default window, just in case the client is just dealing with fixed time frames
				RangeStartDate = _rangeStartDateDefault();
				RangeEndDate = _rangeEndDateDefault();
			}
		}
		private const FilterFutureDateRange DateRangeDefault = FilterFutureDateRange.NextWeek;
	}
}
