/*
 * Holds the choice of which day's transactions the report covers: today, a number of days ago, or
 * a manually picked date. Validation rules are registered under property names and switched by the
 * matching option. SelectedDate turns the chosen option into a date. Theme properties save and
 * restore the options, and the manual date is read back from the same TransactionsDate key that
 * SelectedDate carries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels.NonGeneric;

namespace Report.DailyProviderTransactions.ViewModels
{
    public class TransactionsDatedViewModel : SettingsSelectionBaseViewModel
    {
        private bool _isToday;
        private bool _isDaysAgo;

        public TransactionsDatedViewModel(IFilterThemeService themeService)
            : base(themeService)
        {
            // The picker range runs from today back 100 years. MaxDate is set only here, so it
            // stays at the construction day.
            MaxDate = DateTime.Today;
            MinDate = MaxDate.AddYears(-100);
            ValidationRules.Add("DaysAgo", new List<ValidationRule> { new NumberMinValueValidationRule(1), new NumberMaxValueValidationRule(365), new EmptyIsNotAllowedValidationRule() });
            ValidationRules.Add("ManualDate", new List<ValidationRule> { new DateFutureValidationRule{ErrorMessage = "This report is for posted transactions. The date cannot be in the future"}, new DateNotNullValidationRule() });
            // The rules are registered before ApplyTheme so that the keys toggled by IsDaysAgo and
            // IsManual already hold their rules when the theme sets those options.
            ApplyTheme();
        }


        public bool IsToday
        {
            get { return _isToday; }
            set { SetValue(ref _isToday, value); }
        }

        [ThemeProperty("IsDaysAgoTransactions")]
        public bool IsDaysAgo
        {
            get { return _isDaysAgo; }
            set
            {
                // Switches the DaysAgo rules with the option, so the 1 to 365 and non-empty checks
                // only matter while days-ago is selected.
                SetValue(ref _isDaysAgo, value);
                ToggleValidationRules("DaysAgo", value);

                ReSetProperty("DaysAgo");
            }
        }

        private bool _isManual;

        [ThemeProperty]
        public bool IsManual
        {
            get { return _isManual; }
            set
            {
                SetValue(ref _isManual, value);
                ToggleValidationRules("ManualDate", _isManual);

                ReSetProperty("ManualDate");
            }
        }

        private DateTime? _manualDate;

        public DateTime? ManualDate
        {
            get { return _manualDate; }
            set { SetValue(ref _manualDate, value); }
        }

        private DateTime _minDate;
        public DateTime MinDate
        {
            get { return _minDate; }
            set { SetValue(ref _minDate, value); }
        }

        private DateTime _maxDate;
        public DateTime MaxDate
        {
            get { return _maxDate; }
            set { SetValue(ref _maxDate, value); }
        }

        private int? _daysAgo;

        [ThemeProperty("DaysAgoTransactions")]
        public int? DaysAgo
        {
            get { return _daysAgo; }
            set { SetValue(ref _daysAgo, value); }
        }

        [ThemeProperty("TransactionsDate")]
        public DateTime SelectedDate
        {
            get
            {
                // A manual selection without a date throws InvalidOperationException; otherwise
                // the time of day is dropped.
                if (IsManual)
                {
                    if (!ManualDate.HasValue)
                        throw new InvalidOperationException();

                    return ManualDate.Value.Date;
                }
                // The days-ago path keeps the current time of day, and a null DaysAgo converts to
                // 0, which gives now. For example, DaysAgo 3 at 14:00 yields 14:00 three days
                // earlier.
                return IsDaysAgo ? DateTime.Now.AddDays(Convert.ToInt32(DaysAgo) * -1) : DateTime.Now;
            }
        }

        protected override void ApplyThemeAction(IThemeEngineTheme theme)
        {
            base.ApplyThemeAction(theme);
            // IsToday carries no theme attribute. It is derived after the base call and is true
            // only when neither IsManual nor IsDaysAgo is set.
            IsToday = !IsManual && !IsDaysAgo;
            ManualDate = theme.GetPropertyOrDefault<DateTime?>("TransactionsDate");
        }
    }
}
