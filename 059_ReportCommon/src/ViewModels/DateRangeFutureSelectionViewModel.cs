/*
 * Turns a future date-range option into concrete start and end dates for the date-range base. The
 * base calls the two overrides from UpdateSelectedDate whenever UseManualRange is false. Both read
 * the replaceable Today function, so a test can fix the current date. Month options cover whole
 * calendar months starting with next month, so the rest of the current month is never included.
 */
using System;
using Report.Common.Models;
using Report.Common.Services.NonGeneric;
using Rallato.Common.Helpers;

namespace Report.Common.ViewModels;

public class DateRangeFutureSelectionViewModel : DateRangeSelectionBaseViewModel<FilterFutureDateRange>
{
    public DateRangeFutureSelectionViewModel(IFilterThemeService themeService) :
        this(themeService, null, null, null, null)
    {
    }

    public DateRangeFutureSelectionViewModel(IFilterThemeService themeService, string rangeStartDateThemeName,
        string rangeEndDateThemeName, string useManualRangeThemeName, string dateRangeThemeName) :
        base(themeService, rangeStartDateThemeName, rangeEndDateThemeName, useManualRangeThemeName, dateRangeThemeName)
    {
        // Calls the base toggle with true, which sets MaxDate to DateTime.MaxValue and rebuilds
        // both manual date rule lists with only the not-null and range rules, so manual dates may
        // lie after today.
        ToggleAllowFutureDate(true);
    }

    protected override DateTime GetFilterStartRange(FilterFutureDateRange selectedDateRange)
    {
        var today = Today();
        var thisMonth = new DateTime(today.Year, today.Month, 1);

        switch (selectedDateRange)
        {
            case FilterFutureDateRange.NextWeek:
                return today.NextWeekStart(today);
            case FilterFutureDateRange.NextMonth:
            case FilterFutureDateRange.Next3Months:
            case FilterFutureDateRange.Next6Months:
            case FilterFutureDateRange.Next12Months:
                // All four month options share this start, the first day of next month, so they
                // differ only in their end date.
                return thisMonth.AddMonths(1);
            case FilterFutureDateRange.Tomorrow:
                return today.AddDays(1).Date;
            case FilterFutureDateRange.Today:
                return today;

            default:
                throw new ArgumentOutOfRangeException(nameof(selectedDateRange));
        }
    }

    protected override DateTime GetFilterEndRange(FilterFutureDateRange selectedDateRange)
    {
        var today = Today();
        var thisMonth = new DateTime(today.Year, today.Month, 1);

        switch (selectedDateRange)
        {
            case FilterFutureDateRange.NextWeek:
                return today.NextWeekEnd(today);
            // Adding N+1 months to the first of this month and stepping back one day gives the
            // last day of the Nth month ahead. For 15 Mar with Next3Months, 1 Mar plus 4 months is
            // 1 Jul, and one day back is 30 Jun, so the range is Apr to Jun.
            case FilterFutureDateRange.Next12Months:
                return thisMonth.AddMonths(13).AddDays(-1);
            case FilterFutureDateRange.Next6Months:
                return thisMonth.AddMonths(7).AddDays(-1);
            case FilterFutureDateRange.Next3Months:
                return thisMonth.AddMonths(4).AddDays(-1);
            case FilterFutureDateRange.NextMonth:
                return thisMonth.AddMonths(2).AddDays(-1);
            case FilterFutureDateRange.Tomorrow:
                return today.AddDays(1).Date;
            case FilterFutureDateRange.Today:
                return today;

            default:
                throw new ArgumentOutOfRangeException(nameof(selectedDateRange));
        }
    }
}
