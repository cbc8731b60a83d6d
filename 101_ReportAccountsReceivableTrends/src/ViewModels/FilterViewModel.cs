/*
 * Filter panel of the report, combining theme selection with nested provider selection and
 * includes panels. GetOptionsData captures the current theme as ReportOptionsData for the report
 * run. Changes in the nested panels keep the includes panel in step with how many providers are
 * selected.
 */
using System.ComponentModel;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Persist.Common;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.ViewModels;

namespace Report.AccountsReceivableTrends.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        private SelectProviderViewModel _selectProviderData;
        private IncludesViewModel _includesData;

        public FilterViewModel(IFilterThemeService<Models.ReportTheme> filterThemeService, ThemeSelectionViewModel themeSelectionViewModel, SelectProviderViewModel selectProviderViewModel, IncludesViewModel includesViewModel)
            : base(filterThemeService, themeSelectionViewModel, HelpTopic.AccountsReceivableSummary)
        {
            SelectProviderData = selectProviderViewModel;
            IncludesData = includesViewModel;
        }

        /// <summary>
        /// Both help URLs are empty strings, so no region-specific main help link is supplied.
        /// </summary>
        protected override string MainHelpCanadaURL => string.Empty;

        protected override string MainHelpUsUrl => string.Empty;

        public SelectProviderViewModel SelectProviderData
        {
            get => _selectProviderData;
            set => SetValue(ref _selectProviderData, value);
        }

        public IncludesViewModel IncludesData
        {
            get => _includesData;
            set => SetValue(ref _includesData, value);
        }

        public override object GetOptionsData()
        {
            return new Models.ReportOptionsData(ThemeService.BuildFromCurrent());
        }

        protected override void OnNestedViewModelPropertyChanged(INotifyPropertyChanged viewModel, string propertyName)
        {
            base.OnNestedViewModelPropertyChanged(viewModel, propertyName);

            // Provider balances can be included only when more than one provider is selected: one
            // selection turns the option off, two turn it on.
            if (propertyName == nameof(SelectProviderViewModel.SelectedCount))
            {
                IncludesData.CanProviderBalancesBeIncluded = SelectProviderData.SelectedCount > 1;
            }
        }
    }
}
