/*
 * View model behind the report's filter screen. It holds the provider selection, the future date
 * range and the "includes" options as child view models, passing the theme service, theme
 * selection and a help topic to FilterBaseViewModel. The report options it hands back are built
 * from the theme service's current theme.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Controls.WPF.MVVM;
using Report.Common.Services;
using Report.Common.ViewModels;
using Report.ScheduledProductionForecast.Models;

namespace Report.ScheduledProductionForecast.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        public FilterViewModel(IFilterThemeService<ReportTheme> filterThemeService, ThemeSelectionViewModel themeSelectionViewModel, SelectProviderViewModel selectProviderViewModel, DateRangeFutureSelectionViewModel dateRangeFutureSelectionViewModel, IncludesViewModel includesViewModel)
            : base((IFilterThemeService<IThemeEngineTheme>)filterThemeService, themeSelectionViewModel, (HelpTopic)57)
        {
            // The injected child view models are assigned through the properties, so each goes
            // through SetValue with its property name.
            SelectProviderData = selectProviderViewModel;
            DateRangeFutureSelectionData = dateRangeFutureSelectionViewModel;
            IncludesData = includesViewModel;
        }

        protected override string MainHelpCanadaURL
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string MainHelpUsUrl
        {
            get
            {
                return string.Empty;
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
                SetValue(ref _selectProviderData, value, "SelectProviderData");
            }
        }

        public DateRangeFutureSelectionViewModel DateRangeFutureSelectionData
        {
            get
            {
                return _dateRangeFutureSelectionData;
            }
            set
            {
                SetValue(ref _dateRangeFutureSelectionData, value, "DateRangeFutureSelectionData");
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
                SetValue(ref _includesData, value, "IncludesData");
            }
        }

        /// <summary>
        /// Options are built only from ThemeService.BuildFromCurrent(); the three child view models
        /// are not read directly here.
        /// </summary>
        public override object GetOptionsData()
        {
            return new ReportOptionsData(ThemeService.BuildFromCurrent());
        }

        private SelectProviderViewModel _selectProviderData;
        private DateRangeFutureSelectionViewModel _dateRangeFutureSelectionData;
        private IncludesViewModel _includesData;
    }
}
