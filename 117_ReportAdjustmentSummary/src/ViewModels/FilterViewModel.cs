/*
 * Backs the adjustment summary filter panel. It holds child view models for date range, providers,
 * billing types, transaction date type and includes, which the constructor hands in and settable
 * properties expose. GetOptionsData asks the base's theme service to build a theme from the
 * current selections. It then wraps that theme in ReportOptionsData, which the Transaction filter
 * builder consumes.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.AdjustmentSummary.Properties;
using Report.Common.Services;
using Report.Common.ViewModels;

namespace Report.AdjustmentSummary.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        /// <summary>
        /// Backing fields for the child properties. Each is set in the constructor and can be
        /// replaced through its setter.
        /// </summary>
        private SelectBillingTypeViewModel _selectBillingTypeData;
        private SelectProviderViewModel _selectProviderData;
        private IncludesViewModel _includesData;
        private TransactionsByViewModel _transactionsByData;
        private DateRangeSelectionViewModel _dateRangeSelectionData;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModel"/> class
        /// </summary>
        /// <param name="filterThemeService"></param>
        /// <param name="themeSelectionData"><see cref="ThemeSelectionViewModel"/></param>
        /// <param name="dateRangeSelectionData"><see cref="DateRangeFiscalSelectionViewModel"/></param>
        /// <param name="selectProviderData"><see cref="SelectProviderViewModel"/></param>
        /// <param name="selectBillingTypeData"><see cref="SelectBillingTypeViewModel"/></param>
        /// <param name="transactionsByData"><see cref="TransactionsByViewModel"/></param>
        /// <param name="includesData"><see cref="IncludesViewModel"/></param>
        public FilterViewModel(
            IFilterThemeService<IThemeEngineTheme> filterThemeService,
            ThemeSelectionViewModel themeSelectionData,
            DateRangeFiscalSelectionViewModel dateRangeSelectionData,
            SelectProviderViewModel selectProviderData,
            SelectBillingTypeViewModel selectBillingTypeData,
            TransactionsByViewModel transactionsByData,
            IncludesViewModel includesData)
            : base(filterThemeService, themeSelectionData, HelpTopic.AdjustmentSummary)
        {
            // The theme selection child is passed to the base constructor and also assigned to the
            // base property here. The fiscal date range child is stored under the general date
            // range type.
            ThemeSelectionData = themeSelectionData;
            DateRangeSelectionData = dateRangeSelectionData;
            SelectProviderData = selectProviderData;
            SelectBillingTypeData = selectBillingTypeData;
            TransactionsByData = transactionsByData;
            IncludesData = includesData;
        }
        /// <inheritdoc />
        protected override string MainHelpCanadaURL =>
            string.Empty;
        /// <inheritdoc />
        protected override string MainHelpUsUrl =>
            string.Empty;

        /// <summary>
        /// DateRange filter
        /// </summary>
        public DateRangeSelectionViewModel DateRangeSelectionData
        {
            // Each setter passes its backing field by reference to the base SetValue; the same
            // pattern repeats for every child property below.
            get { return _dateRangeSelectionData; }
            set { SetValue(ref _dateRangeSelectionData, value); }
        }

        /// <summary>
        /// Provider filters
        /// </summary>
        public SelectProviderViewModel SelectProviderData
        {
            get { return _selectProviderData; }
            set { SetValue(ref _selectProviderData, value); }
        }

        /// <summary>
        /// Billing type filters
        /// </summary>
        public SelectBillingTypeViewModel SelectBillingTypeData
        {
            get { return _selectBillingTypeData; }
            set { SetValue(ref _selectBillingTypeData, value); }
        }

        /// <summary>
        /// Transactions by procedure or entry date
        /// </summary>
        public TransactionsByViewModel TransactionsByData
        {
            get { return _transactionsByData; }
            set { SetValue(ref _transactionsByData, value); }
        }

        /// <summary>
        /// Include filters parent
        /// </summary>
        public IncludesViewModel IncludesData
        {
            get { return _includesData; }
            set { SetValue(ref _includesData, value); }
        }

        /// <summary>
        /// Return report options
        /// </summary>
        /// <returns><see cref="Models.ReportOptionsData"/></returns>
        public override object GetOptionsData()
        {
            // The built theme is shallow-cloned into the options. The options constructor then
            // sets AreYTDTotalsIncluded to false when CanSelectYTDTotals is false. For example, a
            // theme with YTD totals chosen but not selectable yields options without YTD totals.
            // CanSelectYTDTotals reaches the theme only through IncludesViewModel.OnBuildTheme.
            var data = new Models.ReportOptionsData(
                ThemeService.BuildFromCurrent());

            // Returned as object to fit the base signature. The Transaction filter builder expects
            // this ReportOptionsData at argument index 0.
            return data;
        }
    }
}
