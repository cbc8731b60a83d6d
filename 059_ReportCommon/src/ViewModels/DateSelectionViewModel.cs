/*
 * Turns a report date choice into one concrete day, taken either from a preset relative period or
 * from a date the user types in. The chosen mode decides which source the Date property reads, and
 * the validation rules for the typed date are switched on or off with that mode. The allowed range
 * for a typed date runs from 100 years before today up to today. The resolved Date is written into
 * the theme whenever the theme is updated, alongside whatever the base class stores.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels.NonGeneric;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Report.Common.ViewModels
{
    public class DateSelectionViewModel : SettingsSelectionBaseViewModel
    {
        private FilterDate _selectedDate;
        private bool _useManualDate;
        private DateTime? _manualDate;
        private DateTime _minDate;
        private DateTime _maxDate;

        public DateSelectionViewModel(IFilterThemeService filterThemeService) : base(filterThemeService)
        {
            // MaxDate is set first because MinDate is derived from it.
            MaxDate = DateTime.Today;
            MinDate = MaxDate.AddYears(-100);

            // The key must match the property name used in UseManualDate, which switches this same
            // rule list on and off.
            ValidationRules.Add("ManualDate", new List<ValidationRule>()
            {
                new DateFutureValidationRule(),
                new DateNotNullValidationRule()
            });

            // Called last so that the date bounds and validation rules already exist when theme
            // values are applied.
            ApplyTheme();
        }

        public DateTime MinDate
        {
            get { return _minDate; }
            set
            {
                SetValue(ref _minDate, value);
            }
        }

        public DateTime MaxDate
        {
            get { return _maxDate; }
            set
            {
                SetValue(ref _maxDate, value);
            }
        }

        [ThemeProperty]
        public DateTime? ManualDate
        {
            get { return _manualDate; }
            set
            {
                SetValue(ref _manualDate, value);
            }
        }

        [ThemeProperty]
        public FilterDate SelectedDate
        {
            get
            {
                return _selectedDate;
            }
            set
            {
                SetValue(ref _selectedDate, value);
            }
        }

        [ThemeProperty]
        public bool UseManualDate
        {
            get
            {
                return _useManualDate;
            }
            set
            {
                SetValue(ref _useManualDate, value);
                // The rule toggle reads the field after SetValue has stored it, so the rules
                // follow the new mode and not the old one.
                ToggleValidationRules("ManualDate", _useManualDate);
                // Runs after the rule toggle, so whatever it does with ManualDate already sees the
                // updated rule set.
                ReSetProperty("ManualDate");
            }
        }

        [ThemeProperty]
        public DateTime Date
        {
            get
            {
                if (UseManualDate)
                {
                    // A missing date in manual mode throws rather than falling back to the preset,
                    // so callers must not read Date while manual entry is empty.
                    if (!ManualDate.HasValue)
                    {
                        throw new InvalidOperationException();
                    }
                    // Any time of day is dropped, so a typed value with a time gives the same
                    // result as midnight of that day.
                    return ManualDate.Value.Date;
                }
                return GetFilterRangeDate(SelectedDate);
            }
        }

        /// <summary>
        /// Each preset is resolved against DateTime.Today at the moment Date is read, so a theme
        /// that stores the same preset gives a different day when used on another day.
        /// </summary>
        private DateTime GetFilterRangeDate(FilterDate selectedDate)
        {
            var today = DateTime.Today;
            switch (selectedDate)
            {
                case FilterDate.Today:
                    return today;

                case FilterDate.Yesterday:
                    return today.AddDays(-1);

                case FilterDate.LastWeek:
                    return today.PrevWeekEnd();

                case FilterDate.LastMonth:
                    return today.PrevMonthEnd();

                case FilterDate.ThreeMonthsAgo:
                    return today.PrevMonthEnd(3);

                case FilterDate.SixMonthsAgo:
                    return today.PrevMonthEnd(6);

                case FilterDate.LastYear:
                    return today.PrevYearEnd();

                default:
                    // Any FilterDate value without a case here throws, so a new enum member needs
                    // a case as well.
                    throw new ArgumentOutOfRangeException(nameof(selectedDate));
            }
        }

        protected override void UpdateTheme(IThemeEngineTheme theme)
        {
            base.UpdateTheme(theme);

            // Reading Date can throw when manual mode has no date, so the theme update fails in
            // that state.
            theme?.TrySetProperty("Date", Date);
        }
    }
}
