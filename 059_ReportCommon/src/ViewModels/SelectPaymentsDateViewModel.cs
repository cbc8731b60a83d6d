/*
 * Resolves the start and end of a payments date filter, either from manually entered dates or from
 * a preset period counted back from today, and writes them to the theme. The two manual date
 * setters share one range rule: each primes it with the opposite endpoint before storing its
 * value, then re-validates that endpoint. UseManualRange switches the date validation on or off.
 * UpdateTheme reads SelectedDateStart and SelectedDateEnd, so it throws when manual mode is on and
 * a date is null.
 */
using System;

using Rallato.Common.Helpers;

using Report.Common.Models;
using Report.Common.Services;
using Report.Common.ValidationRules;

namespace Report.Common.ViewModels
{
	public class SelectPaymentsDateViewModel : SettingsSelectionBaseViewModel<ISelectPaymentsDateAwareTheme>
	{
		private DateTime? _rangeStartDate;

		private DateTime? _rangeEndDate;

		private bool _useManualRange;

		private FilterDateRange _selectedDateRange;

		private DateTime _minDate;

		private DateTime _maxDate;

		/// <summary>
		/// One instance sits in both date properties' rule lists, so it must be told which endpoint
		/// changed and what the other one holds.
		/// </summary>
		private readonly global::Report.Common.ValidationRules.DateRangeValidationRule _dateRangeValidationRule;

		public DateTime MinDate
		{
			get
			{
				return _minDate;
			}
			set
			{
				SetValue(ref _minDate, value, "MinDate");
			}
		}

		public DateTime MaxDate
		{
			get
			{
				return _maxDate;
			}
			set
			{
				SetValue(ref _maxDate, value, "MaxDate");
			}
		}

		[ThemeProperty]
		public DateTime? RangeStartDate
		{
			get
			{
				return _rangeStartDate;
			}
			set
			{
				// The end is captured before the start is stored, so the rule compares the new
				// start against the current end.
				_dateRangeValidationRule.RangeEnd.Value = RangeEndDate;
				_dateRangeValidationRule.IsNewStartDate.Value = true;
				SetValue(ref _rangeStartDate, value, "RangeStartDate");
				// Re-checking the end date clears or raises its range error now that the start has
				// moved.
				ValidateValue(RangeEndDate, "RangeEndDate");
			}
		}

		[ThemeProperty]
		public DateTime? RangeEndDate
		{
			get
			{
				return _rangeEndDate;
			}
			set
			{
				_dateRangeValidationRule.RangeStart.Value = RangeStartDate;
				_dateRangeValidationRule.IsNewStartDate.Value = false;
				SetValue(ref _rangeEndDate, value, "RangeEndDate");
				ValidateValue(RangeStartDate, "RangeStartDate");
			}
		}

		[ThemeProperty]
		public bool UseManualRange
		{
			get
			{
				return _useManualRange;
			}
			set
			{
				SetValue(ref _useManualRange, value, true, "UseManualRange");
				// Rules are disabled while presets are used, so stale manual dates cannot block
				// the form.
				ToggleValidationRules("RangeStartDate", _useManualRange);
				ToggleValidationRules("RangeEndDate", _useManualRange);
				ReSetProperty("RangeStartDate");
				ReSetProperty("RangeEndDate");
			}
		}

		[ThemeProperty("DateRange")]
		public FilterDateRange SelectedDateRange
		{
			get
			{
				return _selectedDateRange;
			}
			set
			{
				SetValue(ref _selectedDateRange, value, true, "SelectedDateRange");
			}
		}

		public DateTime SelectedDateStart
		{
			get
			{
				// In manual mode a missing date throws rather than falling back to a preset, so
				// callers must fill both dates first.
				if (UseManualRange)
				{
					if (!RangeStartDate.HasValue)
					{
						throw new InvalidOperationException();
					}
					return RangeStartDate.Value.Date;
				}
				return GetFilterStartRange(SelectedDateRange);
			}
		}

		private DateTime GetFilterStartRange(FilterDateRange selectedDateRange)
		{
			DateTime today = DateTime.Today;
			// First day of the current month, the anchor for the month-based presets.
			DateTime r = new DateTime(today.Year, today.Month, 1);
			switch (selectedDateRange)
			{
			case FilterDateRange.PreviousWeek:
				// DayOfWeek counts from Sunday as 0, so on a Wednesday (3) this goes back 10 days
				// to the Sunday of last week; on a Sunday it goes back 7.
				return today.AddDays(-(int)today.DayOfWeek - 7);
			case FilterDateRange.PreviousYear:
				return GetStartPreviousYear(today);
			case FilterDateRange.Previous6Months:
				return r.AddMonths(-6);
			case FilterDateRange.Previous3Months:
				return r.AddMonths(-3);
			case FilterDateRange.PreviousMonth:
				return r.AddMonths(-1);
			case FilterDateRange.PreviousDay:
				return today.AddDays(-1.0).Date;
			case FilterDateRange.CurrentDay:
				return today;
			default:
				// Any preset without a case here, including values added to the enum later, ends
				// up in this throw.
				throw new ArgumentOutOfRangeException("selectedDateRange");
			}
		}

		public DateTime SelectedDateEnd
		{
			get
			{
				if (UseManualRange)
				{
					if (!RangeEndDate.HasValue)
					{
						throw new InvalidOperationException();
					}
					return RangeEndDate.Value.Date;
				}
				return GetFilterEndRange(SelectedDateRange);
			}
		}

		private DateTime GetFilterEndRange(FilterDateRange selectedDateRange)
		{
			DateTime today = DateTime.Today;
			DateTime r = new DateTime(today.Year, today.Month, 1);
			switch (selectedDateRange)
			{
			case FilterDateRange.PreviousWeek:
				// Paired with the start case: on a Wednesday, today minus 4 is last Saturday,
				// giving a Sunday-to-Saturday week.
				return today.AddDays(-(int)today.DayOfWeek - 1);
			case FilterDateRange.PreviousYear:
				return GetEndPreviousYear(today);
			case FilterDateRange.PreviousMonth:
			case FilterDateRange.Previous6Months:
			case FilterDateRange.Previous3Months:
				// All month presets end on the last day of the previous month; only their start
				// differs, so Previous3Months covers three full months ending there.
				return r.AddDays(-1.0);
			case FilterDateRange.PreviousDay:
				return today.AddDays(-1.0).Date;
			case FilterDateRange.CurrentDay:
				return today;
			default:
				throw new ArgumentOutOfRangeException("selectedDateRange");
			}
		}

		public SelectPaymentsDateViewModel(IFilterThemeService<ISelectPaymentsDateAwareTheme> themeService)
			: base(themeService)
		{
			// Dates are bounded to the last hundred years up to today.
			MaxDate = DateTime.Today;
			MinDate = MaxDate.AddYears(-100);
			_dateRangeValidationRule = new global::Report.Common.ValidationRules.DateRangeValidationRule();
			base.ValidationRules.Add("RangeStartDate", new System.Collections.Generic.List<System.Windows.Controls.ValidationRule>
			{
				new DateFutureValidationRule(),
				new DateNotNullValidationRule(),
				_dateRangeValidationRule
			});
			base.ValidationRules.Add("RangeEndDate", new System.Collections.Generic.List<System.Windows.Controls.ValidationRule>
			{
				new DateNotNullValidationRule(),
				new DateFutureValidationRule(),
				_dateRangeValidationRule
			});
			// Runs after both rule lists exist, so theme values applied to the date properties
			// meet the validation set up above.
			ApplyTheme();
		}

		/// <summary>
		/// Virtual, so a subclass can redefine the PreviousYear preset; the base returns January 1
		/// of last year.
		/// </summary>
		public virtual DateTime GetStartPreviousYear(DateTime today)
		{
			return new DateTime(today.AddYears(-1).Year, 1, 1);
		}

		public virtual DateTime GetEndPreviousYear(DateTime today)
		{
			return new DateTime(today.AddYears(-1).Year, 12, 31);
		}

		protected override void UpdateTheme(ISelectPaymentsDateAwareTheme theme)
		{
			base.UpdateTheme(theme);
			// Both properties are set only if the theme has them; the resolved dates, not the raw
			// manual fields, are written.
			ReflectionPropertiesHelper.TrySetProperty(theme, "RangeStartDate", SelectedDateStart);
			ReflectionPropertiesHelper.TrySetProperty(theme, "RangeEndDate", SelectedDateEnd);
		}
	}
}
