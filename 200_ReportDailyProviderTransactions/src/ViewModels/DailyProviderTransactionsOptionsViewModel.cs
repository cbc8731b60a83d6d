/*
 * Holds the three report checkboxes for the options panel. Each property is marked as a theme
 * property and changed through SetValue from the base class. The constructor passes the theme
 * service to the base and then calls ApplyTheme once, so theme handling runs as soon as the view
 * model is created.
 */
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels;
using Report.Common.ViewModels.NonGeneric;

namespace Report.DailyProviderTransactions.ViewModels
{
    public class DailyProviderTransactionsOptionsViewModel : SettingsSelectionBaseViewModel
    {
        private bool _includeProviderTotals;
        private bool _includePatientOverview;
        private bool _excludePatientPhone;

        public DailyProviderTransactionsOptionsViewModel( IFilterThemeService themesService )
			: base( themesService )
        {
            ApplyTheme();
        }


        [ThemeProperty]
        public bool IncludeProviderTotals
        {
            get => _includeProviderTotals;
            set => SetValue( ref _includeProviderTotals, value );
        }


        [ThemeProperty]
        public bool IncludePatientOverview
        {
            get => _includePatientOverview;
            set => SetValue( ref _includePatientOverview, value );
        }

        [ThemeProperty]
        public bool ExcludePatientPhone
        {
            get => _excludePatientPhone;
            set => SetValue( ref _excludePatientPhone, value );
        }
    }
}
