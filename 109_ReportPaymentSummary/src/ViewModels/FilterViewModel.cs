/*
 * Composes the report filter screen from child view models for theme, date range, providers,
 * billing types, transaction date choice and included sections. Each child is exposed through a
 * property whose setter raises change notification via SetValue. GetOptionsData does not read
 * these properties. It builds the report options from the theme service's current theme.
 */
using System.ComponentModel.DataAnnotations;

using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Controls.WPF.MVVM;

using Report.Common.Services;
using Report.Common.ViewModels;
using Report.Common.ViewModels.NonGeneric;
using Report.PaymentSummary.Models;

namespace Report.PaymentSummary.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        private SelectBillingTypeViewModel _selectBillingTypeData;
        private SelectProviderViewModel _selectProviderData;
        private IncludesViewModel _includesData;
        private TransactionsByViewModel _transactionsByData;
        private DateRangeSelectionViewModel _dateRangeSelectionData;

        public FilterViewModel(
            IFilterThemeService<IThemeEngineTheme> filterThemeService,
            ThemeSelectionViewModel themeSelectionData,
            DateRangeFiscalSelectionViewModel dateRangeSelectionData,
            SelectProviderViewModel selectProviderData,
            SelectBillingTypeViewModel selectBillingTypeData,
            TransactionsByViewModel transactionsByData,
            IncludesViewModel includesData)
            : base(filterThemeService, themeSelectionData, HelpTopic.PaymentSummaryAndAnalysis)
        {
            // The theme selection is also handed to the base constructor along with the help
            // topic.
            this.ThemeSelectionData = themeSelectionData;
            // The fiscal date-range view model is stored under the general
            // DateRangeSelectionViewModel property type.
            this.DateRangeSelectionData = dateRangeSelectionData;
            this.SelectProviderData = selectProviderData;
            this.SelectBillingTypeData = selectBillingTypeData;
            this.TransactionsByData = transactionsByData;
            this.IncludesData = includesData;
        }

        /// <summary>
        /// Both regional help links are empty strings.
        /// </summary>
        protected override string MainHelpCanadaURL => string.Empty;

        protected override string MainHelpUsUrl => string.Empty;

        public DateRangeSelectionViewModel DateRangeSelectionData
        {
            get
            {
                return _dateRangeSelectionData;
            }

            set
            {
                this.SetValue(ref _dateRangeSelectionData, value, nameof(DateRangeSelectionData));
            }
        }

        public SelectProviderViewModel SelectProviderData
        {
            get
            {
                return _selectProviderData;
            }

            set
            {
                this.SetValue(ref _selectProviderData, value, nameof(SelectProviderData));
            }
        }

        public SelectBillingTypeViewModel SelectBillingTypeData
        {
            get
            {
                return _selectBillingTypeData;
            }

            set
            {
                this.SetValue(ref _selectBillingTypeData, value, nameof(SelectBillingTypeData));
            }
        }

        public TransactionsByViewModel TransactionsByData
        {
            get
            {
                return _transactionsByData;
            }

            set
            {
                this.SetValue(ref _transactionsByData, value, nameof(TransactionsByData));
            }
        }

        public IncludesViewModel IncludesData
        {
            get
            {
                return _includesData;
            }

            set
            {
                this.SetValue(ref _includesData, value, nameof(IncludesData));
            }
        }

        public override object GetOptionsData()
        {
            // Only what BuildFromCurrent captures in the theme reaches ReportOptionsData, so a new
            // filter value must be part of that theme to affect the report.
            return new ReportOptionsData(this.ThemeService.BuildFromCurrent());
        }
    }
}
