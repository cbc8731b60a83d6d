/*
 * Narrows a date range selector so that the PreviousYear preset resolves to the practice's
 * previous fiscal year, while every other preset keeps the base result. The fiscal month is read
 * once from the practice service in the constructor. Its private setter also calls
 * UpdateSelectedDate, so the selection is recomputed as soon as the month is known.
 */
using Rallato.Common.Helpers;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using System;

namespace Report.Common.ViewModels
{
    public class DateRangeFiscalSelectionViewModel : DateRangeSelectionViewModel
    {
        private Int16? _fiscalMonth;

        /// <summary>
        /// Passes null for all four theme property names.
        /// </summary>
        public DateRangeFiscalSelectionViewModel(
            IFilterThemeService themeService,
            IPracticeService practiceService) : this(themeService, practiceService, null, null, null, null)
        { }

        public DateRangeFiscalSelectionViewModel(
            IFilterThemeService themeService,
            IPracticeService practiceService,
            string rangeStartDateThemeName,
            string rangeEndDateThemeName,
            string useManualRangeThemeName,
            string dateRangeThemeName) :
            base(themeService,
                rangeStartDateThemeName,
                rangeEndDateThemeName,
                useManualRangeThemeName,
                dateRangeThemeName)
        {
            // A null practiceService leaves FiscalMonth null, which both overrides below replace
            // with month 1.
            FiscalMonth = practiceService?.GetFiscalMonth();
        }

        public Int16? FiscalMonth
        {
            get => _fiscalMonth;
            private set
            {
                SetValue(ref _fiscalMonth, value);
                UpdateSelectedDate();
            }
        }

        protected override DateTime GetFilterStartRange(FilterDateRange selectedDateRange)
        {
            // The base value is computed first and is kept for every preset except PreviousYear.
            var range = base.GetFilterStartRange(selectedDateRange);

            if (selectedDateRange == FilterDateRange.PreviousYear)
            {
                range = DateTimeExtensions.PrevFiscalYearStart(Today.Invoke(), FiscalMonth ?? 1);
            }

            return range;
        }

        protected override DateTime GetFilterEndRange(FilterDateRange selectedDateRange)
        {
            var range = base.GetFilterEndRange(selectedDateRange);

            if (selectedDateRange == FilterDateRange.PreviousYear)
            {
                range = DateTimeExtensions.PrevFiscalYearEnd(Today.Invoke(), FiscalMonth ?? 1);
            }

            return range;
        }
    }
}
