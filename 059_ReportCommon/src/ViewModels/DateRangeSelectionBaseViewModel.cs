using System;
using Rallato.Common.Helpers;
using Rallato.Common.Mvvm;
using Rallato.Controls.WPF.MVVM.Generic;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels.NonGeneric;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Rallato.Common.Interfaces.Settings;

namespace Report.Common.ViewModels;

/// <summary>
/// Date range selection that yields SelectedDateStart and SelectedDateEnd either from a preset of
/// type T or from manual dates, and restores and saves them via a theme.
/// </summary>
public abstract class DateRangeSelectionBaseViewModel<T> : SettingsSelectionBaseViewModel where T : struct, IConvertible
{
    private readonly DateRangeValidationRule _dateRangeValidationRule;

    private readonly string _rangeStartDateThemeName;
    private readonly string _rangeEndDateThemeName;
    private readonly string _useManualRangeThemeName;
    private readonly string _dateRangeThemeName;

    private DateTime? _rangeStartDate;
    private DateTime? _rangeEndDate;
    private bool _useManualRange;
    private T _selectedDateRange;
    private DateTime _minDate;
    private DateTime _maxDate;
    private DateTime _selectedDateStart;
    private DateTime _selectedDateEnd;

    protected abstract DateTime GetFilterStartRange(T selectedDateRange);
    protected abstract DateTime GetFilterEndRange(T selectedDateRange);

    public DateRangeSelectionBaseViewModel(IFilterThemeService themeService) :
        this(themeService, null, null, null, null)
    {
    }

    /// <summary>
    /// Replaceable clock; it is read in the constructor, so a later replacement only affects later
    /// calculations.
    /// </summary>
    public Func<DateTime> Today { get; set; } = () => DateTime.Today;

    public DateRangeSelectionBaseViewModel(IFilterThemeService themeService, string rangeStartDateThemeName,
        string rangeEndDateThemeName, string useManualRangeThemeName, string dateRangeThemeName) : base(themeService)
    {
        // Default range is the 100 years ending today, e.g. today 2024-05-10 gives MinDate
        // 1924-05-10.
        MaxDate = Today();
        MinDate = MaxDate.AddYears(-100);

        ToggleAllowFutureDateCommand = new RelayCommand<bool>(ToggleAllowFutureDate);

        _dateRangeValidationRule = new DateRangeValidationRule();

        // The same range rule instance is shared by both dates, so its RangeStart, RangeEnd and
        // IsNewStartDate describe whichever date is being set.
        this.ValidationRules.Add(nameof(RangeStartDate),
            new List<ValidationRule>
            {
                new DateFutureValidationRule(),
                new DateNotNullValidationRule(),
                _dateRangeValidationRule
            });
        this.ValidationRules.Add(nameof(RangeEndDate),
            new List<ValidationRule>
            {
                new DateNotNullValidationRule(),
                new DateFutureValidationRule(),
                _dateRangeValidationRule
            });

        _rangeStartDateThemeName = rangeStartDateThemeName;
        _rangeEndDateThemeName = rangeEndDateThemeName;
        _useManualRangeThemeName = useManualRangeThemeName;
        _dateRangeThemeName = dateRangeThemeName;

        // Runs in the base constructor, before any derived constructor body.
        ApplyTheme();
    }

    public ICommand ToggleAllowFutureDateCommand { get; }

    /// <summary>
    /// Gets ot set the minimum selectable date for the <see cref="RangeStartDate"/> and <see cref="RangeEndDate"/>. Only the year, month and day components of the date are used
    /// </summary>
    public DateTime MinDate
    {
        get { return _minDate; }
        set { SetValue(ref _minDate, value); }
    }

    /// <summary>
    /// Gets ot set the maximum selectable date for the <see cref="RangeStartDate"/> and <see cref="RangeEndDate"/>. Only the year, month and day components of the date are used
    /// </summary>
    public DateTime MaxDate
    {
        get { return _maxDate; }
        set { SetValue(ref _maxDate, value); }
    }

    /// <summary>Gets or sets the start date of the date time the filter uses if <see cref="UseManualRange"/> is true.</summary>
    /// <value>The range start date.</value>
    public DateTime? RangeStartDate
    {
        get { return _rangeStartDate; }
        set
        {
            // The rule state must be set before SetValue so that validating the new start compares
            // against the current end.
            _dateRangeValidationRule.RangeEnd.Value = RangeEndDate;
            _dateRangeValidationRule.IsNewStartDate.Value = true;

            SetValue(ref _rangeStartDate, value);
            // The other date is revalidated because a new start can make a previously invalid end
            // valid or the reverse.
            ValidateValue(RangeEndDate, nameof(RangeEndDate));
            UpdateSelectedDate();
        }
    }

    /// <summary>Gets or sets the end date of the date time the filter uses if <see cref="UseManualRange"/> is true.</summary>
    /// <value>The range end date.</value>
    public DateTime? RangeEndDate
    {
        get { return _rangeEndDate; }
        set
        {
            _dateRangeValidationRule.RangeStart.Value = RangeStartDate;
            _dateRangeValidationRule.IsNewStartDate.Value = false;
            SetValue(ref _rangeEndDate, value);
            ValidateValue(RangeStartDate, nameof(RangeStartDate));
            UpdateSelectedDate();
        }
    }

    /// <summary>Gets or sets a value indicating whether date paramers are fixed or allow the user to manually select date ranges.</summary>
    /// <value><c>true</c> if the use manual date range is used; otherwise, <c>false</c>.</value>
    public bool UseManualRange
    {
        get { return _useManualRange; }
        set
        {
            // Rules are enabled only for manual ranges, and the dates are re-raised so their
            // validation state follows the switch.
            SetValue(ref _useManualRange, value, true);
            ToggleValidationRules(nameof(RangeStartDate), _useManualRange);
            ToggleValidationRules(nameof(RangeEndDate), _useManualRange);
            ReSetProperty(nameof(RangeStartDate));
            ReSetProperty(nameof(RangeEndDate));
            UpdateSelectedDate();
        }
    }

    /// <summary>Gets or sets the current selected date range option to be applied to the filter.</summary>
    /// <value>The current selected date range option.</value>
    public T SelectedDateRange
    {
        get { return _selectedDateRange; }
        set
        {
            SetValue(ref _selectedDateRange, value, true);
            UpdateSelectedDate();
        }
    }

    /// <summary>Gets or sets the selected start date the filter uses for a period, not exposed to the user because it's based off other properties that the user can select.</summary>
    /// <value>The start date.</value>
    public DateTime SelectedDateStart
    {
        get { return _selectedDateStart; }
        private set { SetValue(ref _selectedDateStart, value, true); }
    }

    /// <summary>Gets or sets the selected end date the filter uses for a period, not exposed to the user because it's based off other properties that the user can select.</summary>
    /// <value>The end date.</value>
    public DateTime SelectedDateEnd
    {
        get { return _selectedDateEnd; }
        private set { SetValue(ref _selectedDateEnd, value, true); }
    }

    protected void UpdateSelectedDate()
    {
        UpdateSelectedDateStart();
        UpdateSelectedDateEnd();
    }

    protected void UpdateSelectedDateStart()
    {
        if (UseManualRange)
        {
            // A null manual date keeps the previous SelectedDateStart rather than clearing it.
            if (RangeStartDate.HasValue)
            {
                SelectedDateStart = RangeStartDate.Value.Date;
            }
        }
        else
        {
            // Presets not handled by the derived class throw here.
            SelectedDateStart = GetFilterStartRange(SelectedDateRange);
        }
    }

    protected void UpdateSelectedDateEnd()
    {
        if (UseManualRange)
        {
            if (RangeEndDate.HasValue)
            {
                SelectedDateEnd = RangeEndDate.Value.Date;
            }
        }
        else
        {
            SelectedDateEnd = GetFilterEndRange(SelectedDateRange);
        }
    }
    
    protected override void ApplyThemeAction(IThemeEngineTheme theme)
    {
        base.ApplyThemeAction(theme);

        if (theme == null)
        {
            return;
        }

        // Dates are restored before UseManualRange so that the switch revalidates and recalculates
        // with the loaded values.
        RangeStartDate = ReflectionPropertiesHelper.GetPropertyOrDefault<DateTime?>(theme, _rangeStartDateThemeName ?? nameof(RangeStartDate));
        RangeEndDate = ReflectionPropertiesHelper.GetPropertyOrDefault<DateTime?>(theme, _rangeEndDateThemeName ?? nameof(RangeEndDate));
        // A theme without this property gives default(T), which must be a handled preset or the
        // calculation throws.
        SelectedDateRange = ReflectionPropertiesHelper.GetPropertyOrDefault<T>(theme, _dateRangeThemeName ?? "DateRange");
        UseManualRange = ReflectionPropertiesHelper.GetPropertyOrDefault<bool>(theme, _useManualRangeThemeName ?? nameof(UseManualRange));
    }

    protected override void UpdateTheme(IThemeEngineTheme theme)
    {
        base.UpdateTheme(theme);

        // The computed dates are saved, so for a preset the theme stores the dates current at
        // saving time, not just the preset.
        theme?.TrySetProperty(_rangeStartDateThemeName ?? nameof(RangeStartDate), this.SelectedDateStart);
        theme?.TrySetProperty(_rangeEndDateThemeName ?? nameof(RangeEndDate), this.SelectedDateEnd);
        theme?.TrySetProperty(_dateRangeThemeName ?? "DateRange", this.SelectedDateRange);
        theme?.TrySetProperty(_useManualRangeThemeName ?? nameof(UseManualRange), this.UseManualRange);
    }

    protected virtual void ToggleAllowFutureDate(bool isAllowed)
    {
        ToggleAllowFutureDate(isAllowed, nameof(RangeStartDate));
        ToggleAllowFutureDate(isAllowed, nameof(RangeEndDate));

        // Since base.ValidationRules contains reference to _dateRangeValidationRule we have to add it back.
        if (this.ValidationRules.TryGetValue(nameof(RangeStartDate), out var startDateValidationRules))
        {
            startDateValidationRules.Add(_dateRangeValidationRule);
        }
        if (this.ValidationRules.TryGetValue(nameof(RangeEndDate), out var endDateValidationRules))
        {
            endDateValidationRules.Add(_dateRangeValidationRule);
        }
    }

    private void ToggleAllowFutureDate(bool isAllowed, string propertyName)
    {
        // A list created here when none exists is not stored in ValidationRules.
        this.ValidationRules.TryGetValue(propertyName, out var rules);

        if (rules == null)
        {
            rules = new List<ValidationRule>();
        }
        else
        {
            rules.Clear();
        }

        rules.Add(new DateNotNullValidationRule());

        if (isAllowed)
        {
            // With future dates allowed the upper bound is lifted and the future-date rule is left
            // out.
            MaxDate = DateTime.MaxValue;
        }
        else
        {
            MaxDate = Today();
            rules.Add(new DateFutureValidationRule());
        }

        ValidateValue(ReflectionPropertiesHelper.GetPropertyOrDefault<object>(this, propertyName), propertyName);
    }
}
