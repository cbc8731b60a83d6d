/*
 * Turns a past date-range option into concrete start and end dates for the date-range base, and
 * writes a configurable error message into the future-date validation rules. The base calls the
 * two range overrides from UpdateSelectedDate while UseManualRange is false. No range ends after
 * today, and the month-based ranges end on the last day of the previous month. The base replaces
 * its rule instances whenever future dates are toggled, so the message is applied again after each
 * toggle as well as when DateFutureValidationMessage is set.
 */
using System;
using System.Linq;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Helpers;
using Report.Common.Models;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;

namespace Report.Common.ViewModels;

public class DateRangeSelectionViewModel : DateRangeSelectionBaseViewModel<FilterDateRange>
{
    #region Fields
    private string _dateFutureValidationMessage;
    #endregion

    public DateRangeSelectionViewModel(IFilterThemeService themeService) :
        this(themeService, null, null, null, null)
    {
    }

    public DateRangeSelectionViewModel(IFilterThemeService themeService, string rangeStartDateThemeName,
        string rangeEndDateThemeName, string useManualRangeThemeName, string dateRangeThemeName) :
        base(themeService, rangeStartDateThemeName, rangeEndDateThemeName, useManualRangeThemeName, dateRangeThemeName)
    {
    }

    public string DateFutureValidationMessage
    {
        get { return _dateFutureValidationMessage; }
        set
        {
            SetValue(ref _dateFutureValidationMessage, value);
            UpdateDateFutureValidationRuleMessage();
        }
    }

    protected override DateTime GetFilterStartRange(FilterDateRange selectedDateRange)
    {
        var today = Today();
        var thisMonth = new DateTime(today.Year, today.Month, 1);

        switch (selectedDateRange)
        {
            case FilterDateRange.PreviousWeek:
                // DayOfWeek counts from Sunday as 0, so this lands on the Sunday of the week
                // before the current one. On Wed 13 Mar 2024 (3), it goes back 10 days to Sun 3
                // Mar, and the end goes back 4 days to Sat 9 Mar.
                return today.AddDays(-(int) today.DayOfWeek - 7);
            case FilterDateRange.PreviousYear:
                return new DateTime(today.AddYears(-1).Year, 1, 1);
            case FilterDateRange.Previous6Months:
                // This pairs with the shared end date below to give six whole months before the
                // current one. On 15 Mar 2024 that is 1 Sep 2023 to 29 Feb 2024.
                return thisMonth.AddMonths(-6);
            case FilterDateRange.Previous3Months:
                return thisMonth.AddMonths(-3);
            case FilterDateRange.PreviousMonth:
                return thisMonth.AddMonths(-1);
            case FilterDateRange.PreviousDay:
                return today.AddDays(-1).Date;
            case FilterDateRange.CurrentDay:
                return today;
            default:
                throw new ArgumentOutOfRangeException(nameof(selectedDateRange));
        }
    }

    protected override DateTime GetFilterEndRange(FilterDateRange selectedDateRange)
    {
        var today = Today();
        var thisMonth = new DateTime(today.Year, today.Month, 1);

        switch (selectedDateRange)
        {
            case FilterDateRange.PreviousWeek:
                return today.AddDays(-(int) today.DayOfWeek - 1);
            case FilterDateRange.PreviousYear:
                return new DateTime(today.AddYears(-1).Year, 12, 31);
            case FilterDateRange.PreviousMonth:
            case FilterDateRange.Previous3Months:
            case FilterDateRange.Previous6Months:
                // The first of this month minus one day is the last day of the previous month,
                // whatever its length.
                return thisMonth.AddDays(-1);
            case FilterDateRange.PreviousDay:
                return today.AddDays(-1).Date;
            case FilterDateRange.CurrentDay:
                return today;

            default:
                throw new ArgumentOutOfRangeException(nameof(selectedDateRange));
        }
    }

    protected override void ToggleAllowFutureDate(bool isAllowed)
    {
        // The base clears each rule list and adds new DateFutureValidationRule instances, so the
        // message must be set after it runs. When isAllowed is true, no such rule is left and the
        // update changes nothing.
        base.ToggleAllowFutureDate(isAllowed);
        UpdateDateFutureValidationRuleMessage();
    }

    protected virtual void UpdateDateFutureValidationRuleMessage()
    {
        // This walks every property's rule list, so it reaches each DateFutureValidationRule
        // present at the moment of the call.
        this.ValidationRules
            .SelectMany(r => r.Value)
            .OfType<DateFutureValidationRule>()
            .ForEach(r => r.ErrorMessage = this.DateFutureValidationMessage);
    }
}
