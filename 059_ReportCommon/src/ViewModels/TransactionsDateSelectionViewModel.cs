/*
 * Models a report's transaction date filter, in which the user picks a current period, a previous
 * period or a manual start and end date. RangeStart and RangeEnd turn that choice into concrete
 * dates. All selections are theme properties, so they load from the current theme and are written
 * back when a theme is built. Validation rules on the manual dates are active only while the
 * manual range is selected. One shared range rule compares the two dates, whichever side is
 * edited.
 */
using System;
using System.Windows.Controls;

using Rallato.Common.Helpers;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels.NonGeneric;

namespace Report.Common.ViewModels
{

	public class TransactionsDateSelectionViewModel : SettingsSelectionBaseViewModel
	{

		#region Private Fields

		private bool _isRangeSelected;
		private bool _isCurrentSelected;
		private bool _isPreviousSelected;
		private DateTime? _manualRangeStart;
		private DateTime? _manualRangeEnd;
		private FilterDateRangeShort _currentDateRange;
		private FilterDateRangeLong _previousDateRange;
		private DateTime _maxDate;
		private DateTime _minDate;
		/// <summary>
		/// Shared by both manual date fields; each setter loads the other field's value into this
		/// rule before validating.
		/// </summary>
		private readonly DateRangeValidationRule _dateRangeValidationRule;

		#endregion

		#region .ctor

		public TransactionsDateSelectionViewModel( IFilterThemeService themeService )
			: base( themeService )
		{
			MaxDate = DateTime.Today;
			// Exactly 100 years before today, giving the lower bound for date entry.
			MinDate = MaxDate.AddYears( -100 );

			_dateRangeValidationRule = new DateRangeValidationRule();
			// The shared range rule is last in both lists, after the future-date and not-null
			// checks.
			ValidationRules.Add( nameof(ManualRangeStart), new() { new DateFutureValidationRule(), new DateNotNullValidationRule(), _dateRangeValidationRule } );
			ValidationRules.Add( nameof(ManualRangeEnd), new() { new DateNotNullValidationRule(), new DateFutureValidationRule(), _dateRangeValidationRule } );

			// Called after the rules are registered, so values taken from the theme pass through
			// setters with their rules already in place.
			ApplyTheme();
		}

		#endregion

		#region Properties

		[ThemeProperty]
		public bool IsRangeSelected
		{
			get => _isRangeSelected;
			set
			{
				SetValue( ref _isRangeSelected, value );

				// Manual date rules are switched on only while range mode is on; ReSetProperty is
				// then called for both dates after the toggle.
				ToggleValidationRules( nameof(ManualRangeStart), _isRangeSelected );
				ToggleValidationRules( nameof(ManualRangeEnd), _isRangeSelected );
				ReSetProperty( nameof(ManualRangeStart) );
				ReSetProperty( nameof(ManualRangeEnd) );
			}
		}

		[ThemeProperty]
		public bool IsCurrentSelected
		{
			get => _isCurrentSelected;
			set => SetValue( ref _isCurrentSelected, value );
		}

		[ThemeProperty]
		public bool IsPreviousSelected
		{
			get => _isPreviousSelected;
			set => SetValue( ref _isPreviousSelected, value );
		}

		[ThemeProperty]
		public FilterDateRangeShort CurrentDateRange
		{
			get => _currentDateRange;
			set => SetValue( ref _currentDateRange, value );
		}

		[ThemeProperty]
		public FilterDateRangeLong PreviousDateRange
		{
			get => _previousDateRange;
			set => SetValue( ref _previousDateRange, value );
		}

		/// <summary>
		/// Get-only and recomputed from the current selections on each read, so UpdateTheme stores
		/// the concrete date in the theme.
		/// </summary>
		[ThemeProperty]
		public DateTime RangeStart => GetRangeStartDate();

		[ThemeProperty]
		public DateTime RangeEnd => GetRangeEndDate();

		[ThemeProperty]
		public DateTime? ManualRangeStart
		{
			get => _manualRangeStart;
			set
			{
				// Before the new start is stored, the rule receives the current end and is told
				// that a start is being checked. The end is then revalidated, because its validity
				// depends on the start.
				_dateRangeValidationRule.RangeEnd.Value = ManualRangeEnd;
				_dateRangeValidationRule.IsNewStartDate.Value = true;
				SetValue( ref _manualRangeStart, value );
				ValidateValue( ManualRangeEnd, nameof(ManualRangeEnd) );
			}
		}

		[ThemeProperty]
		public DateTime? ManualRangeEnd
		{
			get => _manualRangeEnd;
			set
			{
				// Mirrors the start setter: the rule gets the current start, and the start is
				// revalidated afterwards.
				_dateRangeValidationRule.RangeStart.Value = ManualRangeStart;
				_dateRangeValidationRule.IsNewStartDate.Value = false;
				SetValue( ref _manualRangeEnd, value );
				ValidateValue( ManualRangeStart, nameof(ManualRangeStart) );
			}
		}

		public DateTime MaxDate
		{
			get => _maxDate;
			set => SetValue( ref _maxDate, value );
		}

		public DateTime MinDate
		{
			get => _minDate;
			set => SetValue( ref _minDate, value );
		}

		#endregion

		#region Methods

		private DateTime GetRangeStartDate()
		{
			// A current period takes precedence over a previous one, and manual dates are used
			// only when neither flag is set.
			if ( IsCurrentSelected )
			{
				// Current periods begin today, on the most recent Sunday (Sunday is 0 in
				// DayOfWeek, so on a Wednesday it goes back 3 days), on the first of this month,
				// or on January 1 of this year.
				return CurrentDateRange switch
				{
					FilterDateRangeShort.Day => DateTime.Today,
					FilterDateRangeShort.Week => DateTime.Today.AddDays( -(int)DateTime.Today.DayOfWeek ),
					FilterDateRangeShort.Month => new DateTime( DateTime.Today.Year, DateTime.Today.Month, 1 ),
					FilterDateRangeShort.Year => new DateTime( DateTime.Today.Year, 1, 1 ),
					_ => throw new ArgumentOutOfRangeException()
				};
			}
			else if ( IsPreviousSelected )
			{
				// Previous periods begin yesterday or at the prior period's start from the date
				// helpers; the three- and six-month cases pass that count to PrevMonthStart.
				return PreviousDateRange switch
				{
					FilterDateRangeLong.Day => DateTime.Today.AddDays( -1 ),
					FilterDateRangeLong.Week => DateTime.Today.PrevWeekStart(),
					FilterDateRangeLong.Month => DateTime.Today.PrevMonthStart(),
					FilterDateRangeLong.ThreeMonths => DateTime.Today.PrevMonthStart( 3 ),
					FilterDateRangeLong.SixMonths => DateTime.Today.PrevMonthStart( 6 ),
					FilterDateRangeLong.Year => DateTime.Today.PrevYearStart(),
					_ => throw new ArgumentOutOfRangeException()
				};
			}
			else if ( ManualRangeStart == null )
			{
				// Manual mode without a start date cannot produce a range, so it throws.
				throw new InvalidOperationException( nameof(ManualRangeStart) + " is not set" );
			}
			else
			{
				// The time part is dropped, so a manual start means midnight of its day.
				return ( ManualRangeStart ?? DateTime.Today ).Date;
			}
		}

		private DateTime GetRangeEndDate()
		{
			if ( IsCurrentSelected )
			{
				// Every current period ends today, so a current range always includes today.
				return CurrentDateRange switch
				{
					FilterDateRangeShort.Day => DateTime.Today,
					FilterDateRangeShort.Week => DateTime.Today,
					FilterDateRangeShort.Month => DateTime.Today,
					FilterDateRangeShort.Year => DateTime.Today,
					_ => throw new ArgumentOutOfRangeException()
				};
			}
			else if ( IsPreviousSelected )
			{
				// The previous Day range is yesterday alone, and the three- and six-month ranges
				// end where Month does, at the previous month's end.
				return PreviousDateRange switch
				{
					FilterDateRangeLong.Day => DateTime.Today.AddDays( -1 ),
					FilterDateRangeLong.Week => DateTime.Today.PrevWeekEnd(),
					FilterDateRangeLong.Month => DateTime.Today.PrevMonthEnd(),
					FilterDateRangeLong.ThreeMonths => DateTime.Today.PrevMonthEnd(),
					FilterDateRangeLong.SixMonths => DateTime.Today.PrevMonthEnd(),
					FilterDateRangeLong.Year => DateTime.Today.PrevYearEnd(),
					_ => throw new ArgumentOutOfRangeException()
				};
			}
			else if ( ManualRangeEnd == null )
			{
				throw new InvalidOperationException( nameof(ManualRangeEnd) + " is not set" );
			}
			else
			{
				// Like the start, the manual end is cut to midnight of its day.
				return ( ManualRangeEnd ?? DateTime.Today ).Date;
			}
		}

		#endregion

	}

}
