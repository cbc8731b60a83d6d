/*
 * Holds the report's include options. YTD totals, provider totals and charts are marked as theme
 * properties. CanSelectYTDTotals is not marked; it is written into the theme explicitly when the
 * theme is built. The constructor applies the current theme at once, so the flags start from saved
 * theme values.
 */
using System.ComponentModel.DataAnnotations;

using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;

using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;

namespace Report.PaymentSummary.ViewModels
{
    public class IncludesViewModel : SettingsSelectionBaseViewModel
    {
        private bool _areYTDTotalsIncluded;
        private bool _areProviderTotalsIncluded;
        private bool _areChartsIncluded;
        private bool _canSelectYTDTotals;

        public IncludesViewModel(IFilterThemeService themeService)
            : base(themeService)
        {
            // Applying the theme here loads the three marked flags before any binding reads them.
            this.ApplyTheme();
        }

        [ThemeProperty]

        public bool AreYTDTotalsIncluded
        {
            get
            {
                return _areYTDTotalsIncluded;
            }

            set
            {
                this.SetValue(ref _areYTDTotalsIncluded, value, nameof(AreYTDTotalsIncluded));
            }
        }

        [ThemeProperty]

        public bool AreProviderTotalsIncluded
        {
            get
            {
                return _areProviderTotalsIncluded;
            }

            set
            {
                this.SetValue(ref _areProviderTotalsIncluded, value, nameof(AreProviderTotalsIncluded));
            }
        }

        [ThemeProperty]

        public bool AreChartsIncluded
        {
            get
            {
                return _areChartsIncluded;
            }

            set
            {
                this.SetValue(ref _areChartsIncluded, value, nameof(AreChartsIncluded));
            }
        }

        /// <summary>
        /// IncludesView writes this value by name onto its DataContext, so the view decides whether
        /// YTD totals may be chosen.
        /// </summary>
        public bool CanSelectYTDTotals
        {
            get
            {
                return _canSelectYTDTotals;
            }

            set
            {
                this.SetValue(ref _canSelectYTDTotals, value, nameof(CanSelectYTDTotals));
            }
        }

        protected override void OnBuildTheme(BuildThemeEventArgs e)
        {
            base.OnBuildTheme(e);

            // Runs after the base build, adding the unmarked CanSelectYTDTotals to the theme by
            // name alongside the marked properties.
            e.Theme.TrySetProperty(nameof(this.CanSelectYTDTotals), this.CanSelectYTDTotals);
        }
    }
}
