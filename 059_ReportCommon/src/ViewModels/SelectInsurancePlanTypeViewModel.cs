/*
 * Exposes one theme-bound flag for choosing dental insurance plans; its value is applied from the
 * current theme when the view model is constructed.
 */
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;

namespace Report.Common.ViewModels
{
    public class SelectInsurancePlanTypeViewModel : SettingsSelectionBaseViewModel
    {
        private bool _useDentalInsurancePlan;

        public SelectInsurancePlanTypeViewModel(IFilterThemeService themeService) : base(themeService)
        {
            ApplyTheme();
        }

        [ThemeProperty]
        public bool UseDentalInsurancePlan
        {
            get => _useDentalInsurancePlan;
            set => SetValue(ref _useDentalInsurancePlan, value);
        }
    }
}
