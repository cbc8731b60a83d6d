/*
 * Includes panel that picks the ending month and year, the number of months, and whether provider
 * balances and charts are added. Year choices run from the year of the earliest procedure log
 * entry to the current year, newest first. Choosing a month later than the current one drops the
 * current year until an earlier month is chosen again. EndingMonth is held as a month name in
 * SelectedMonth and turned back into a number when the theme is written.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Persist.Common;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels.NonGeneric;

namespace Report.AccountsReceivableTrends.ViewModels
{
    public class IncludesViewModel : SettingsSelectionBaseViewModel
    {
        private readonly IConnection _connection;
        private readonly IDateService _dateService;

        private string _selectedMonth;
        private int? _monthsIncluded;
        private int? _endingYear;
        private bool _areProviderBalancesIncluded;
        private bool _areChartsIncluded;
        /// <summary>
        /// Starts true; the filter view model sets it false when fewer than two providers are
        /// selected.
        /// </summary>
        private bool _canProviderBalancesBeIncluded = true;
        private string _monthsIncludedText;
        private string _selectedMonthText;
        private string _endingYearText;
        /// <summary>
        /// Set once the current year has been removed, so that FilterYearsBySelectedMonth puts it
        /// back only after its own removal.
        /// </summary>
        private bool _wereYearsChanged;
        private ObservableCollection<string> _months;
        private ObservableCollection<int> _includedMonthsNumbers;
        private ObservableCollection<int> _endingYears;


        public IncludesViewModel(IFilterThemeService filterThemeService, IConnection connection, IDateService dateService)
            : base(filterThemeService)
        {
            _connection = connection;
            _dateService = dateService;

            Months = new ObservableCollection<string>(_dateService.GetMonthNames());
            // With twelve month names this yields 2 to 12, the same bounds the MonthsIncludedText
            // rules check.
            IncludedMonthsNumbers = new ObservableCollection<int>(Enumerable.Range(2, Months.Count - 1));
            // Years must be loaded before the validation rules, which take their bounds from
            // EndingYears.
            var firstTransactionYear = LoadFirstTransactionYear();
            EndingYears = SetYears(firstTransactionYear);

            ValidationRules.Add(nameof(MonthsIncludedText), new List<ValidationRule> { new NumberMaxValueValidationRule(12), new NumberMinValueValidationRule(2) });
            ValidationRules.Add(nameof(SelectedMonthText), new List<ValidationRule> { new MonthNameValidationRule(Months) });
            // EndingYears is newest first, so the first entry is the maximum and the last is the
            // minimum; an empty list gives 0 for both.
            ValidationRules.Add(nameof(EndingYearText), new List<ValidationRule> { new NumberMaxValueValidationRule(EndingYears.FirstOrDefault()), new NumberMinValueValidationRule(EndingYears.LastOrDefault()) });

            // Applied last, because applying the theme sets SelectedMonth, which reads Months and
            // EndingYears.
            ApplyTheme();
        }

        public string MonthsIncludedText
        {
            get => _monthsIncludedText;
            set => SetValue(ref _monthsIncludedText, value);
        }

        [ThemePropertyAttribute]
        public int? MonthsIncluded
        {
            get => _monthsIncluded;
            set => SetValue(ref _monthsIncluded, value);
        }

        public ObservableCollection<int> IncludedMonthsNumbers
        {
            get => _includedMonthsNumbers;
            set => SetValue(ref _includedMonthsNumbers, value);
        }

        public string SelectedMonthText
        {
            get => _selectedMonthText;
            set => SetValue(ref _selectedMonthText, value);
        }

        public string SelectedMonth
        {
            get => _selectedMonth;
            set
            {
                // Years are filtered before the month is stored, so EndingYears already matches
                // the new month when it is stored.
                FilterYearsBySelectedMonth(value);
                SetValue(ref _selectedMonth, value, true);
            }
        }

        public ObservableCollection<string> Months
        {
            get => _months;
            set => SetValue(ref _months, value);
        }

        public string EndingYearText
        {
            get => _endingYearText;
            set => SetValue(ref _endingYearText, value);
        }

        [ThemePropertyAttribute]
        public int? EndingYear
        {
            get => _endingYear;
            set => SetValue(ref _endingYear, value);
        }

        public ObservableCollection<int> EndingYears
        {
            get => _endingYears;
            set => SetValue(ref _endingYears, value);
        }

        public bool CanProviderBalancesBeIncluded
        {
            get => _canProviderBalancesBeIncluded;
            set => SetValue(ref _canProviderBalancesBeIncluded, value);
        }

        [ThemePropertyAttribute]
        public bool AreProviderBalancesIncluded
        {
            get => _areProviderBalancesIncluded;
            set => SetValue(ref _areProviderBalancesIncluded, value);
        }

        [ThemePropertyAttribute]
        public bool AreChartsIncluded
        {
            get => _areChartsIncluded;
            set => SetValue(ref _areChartsIncluded, value);
        }

        protected override void ApplyThemeAction(IThemeEngineTheme theme)
        {
            // EndingMonth has no matching property here, so it is mapped by hand: the theme's
            // month number is turned into a name through the date service before the base action
            // runs.
            var endingMonth = theme.GetPropertyOrDefault<int>(nameof(Models.ReportTheme.EndingMonth));
            SelectedMonth = _dateService.GetMonthName((byte)endingMonth);
            base.ApplyThemeAction(theme);
        }

        protected override void UpdateTheme(IThemeEngineTheme theme)
        {
            base.UpdateTheme(theme);
            // IndexOf is zero-based, so the third name gives 3; a month not in the list gives 0.
            var endingMonth = Months.IndexOf(SelectedMonth) + 1;
            theme.TrySetProperty(nameof(Models.ReportTheme.EndingMonth), endingMonth);
        }

        private void FilterYearsBySelectedMonth(string month)
        {
            var monthNumber = Months.IndexOf(month) + 1;
            var today = _dateService.GetToday();

            // A later month in the current year would end in the future: e.g. with today in month
            // 5, choosing month 9 removes the current year and selects the next newest year, if
            // one is left.
            if (EndingYears.FirstOrDefault() == today.Year && monthNumber > today.Month)
            {
                _wereYearsChanged = true;
                EndingYears.Remove(EndingYears.FirstOrDefault());

                if (EndingYears.Any())
                {
                    EndingYear = EndingYears.FirstOrDefault();
                }
            }

            // Puts the current year back at the top once a month up to today's is chosen again;
            // EndingYear is reselected only when the list had been emptied.
            if (EndingYears.FirstOrDefault() != today.Year && monthNumber <= today.Month && _wereYearsChanged)
            {
                EndingYears.Insert(0, today.Year);

                if (EndingYears.Count == 1)
                {
                    EndingYear = EndingYears.FirstOrDefault();
                }
            }
        }

        private int LoadFirstTransactionYear()
        {
            // No connection gives the current year alone.
            if (_connection is null)
            {
                return _dateService.GetToday().Year;
            }

            // The earliest ProcDate is the first DateTime in the result; an empty or non-date
            // result falls back to DateTime.MinValue and then to 0.
            var sql = (List<object>)_connection.ExecuteSQLQuerySelect("SELECT MIN (ProcDate) FROM admin.FullProcLog");
            var firstTransactionDate = sql.OfType<DateTime>().FirstOrDefault();
            return firstTransactionDate != DateTime.MinValue ? firstTransactionDate.Year : 0;
        }

        private ObservableCollection<int> SetYears(int startYear)
        {
            // 0 means no transactions were found, giving an empty year list and zero validation
            // bounds.
            if (startYear == 0)
            {
                return new ObservableCollection<int>();
            }

            // Counts from startYear to the current year inclusive and then reverses: a start three
            // years back gives four entries, newest first.
            return new ObservableCollection<int>(Enumerable.Range(startYear, _dateService.GetToday().Year - startYear + 1).Reverse());
        }
    }
}
