/*
 * Holds the include toggles for YTD totals, provider totals and charts, plus a flag that says
 * whether YTD totals can be chosen. Only the toggles carry the theme property attribute, so the
 * flag is copied onto built themes explicitly.
 */
using Rallato.Common.Helpers;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;

namespace Report.AdjustmentSummary.ViewModels
{
    public class IncludesViewModel : SettingsSelectionBaseViewModel
    {
        private bool _areYTDTotalsIncluded;
        private bool _areProviderTotalsIncluded;
        private bool _areChartsIncluded;
        private bool _canSelectYTDTotals;

        public IncludesViewModel(IFilterThemeService themeService) : base(themeService)
        {
            // ApplyTheme runs after the base constructor has received the theme service.
            ApplyTheme();
        }

        [ThemeProperty]
        public bool AreYTDTotalsIncluded
        {
            get { return _areYTDTotalsIncluded; }
            set { SetValue(ref _areYTDTotalsIncluded, value); }
        }
        
        [ThemeProperty]
        public bool AreProviderTotalsIncluded
        {
            get { return _areProviderTotalsIncluded; }
            set { SetValue(ref _areProviderTotalsIncluded, value); }
        }

        [ThemeProperty]
        public bool AreChartsIncluded
        {
            get { return _areChartsIncluded; }
            set { SetValue(ref _areChartsIncluded, value); }
        }

        /// <summary>
        /// This property is not a theme property, so OnBuildTheme writes it onto the theme by hand.
        /// </summary>
        public bool CanSelectYTDTotals
        {
            get { return _canSelectYTDTotals; }
            set { SetValue(ref _canSelectYTDTotals, value); }
        }

        /// <inheritdoc />
        protected override void OnBuildTheme(BuildThemeEventArgs e)
        {
            base.OnBuildTheme(e);

            // Sets the same-named theme property by reflection. ReportTheme excludes its copy from
            // JSON and data contract serialization, and ReportOptionsData uses it to clear
            // AreYTDTotalsIncluded.
            ReflectionPropertiesHelper.TrySetProperty(e.Theme, nameof(CanSelectYTDTotals), CanSelectYTDTotals);
        }
    }
}
