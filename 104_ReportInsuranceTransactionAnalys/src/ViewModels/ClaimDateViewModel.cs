/*
 * Filter section holding the claim date range. The constructor applies the current theme at once,
 * so the property shows saved settings as soon as the section is built. FilterViewModel reads
 * ClaimDateRange into the options snapshot.
 */
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels;
using Report.InsuranceTransactionAnalysis.Models;
using Rallato.Common.Interfaces.Settings;
using Report.InsuranceTransactionAnalysis.Properties;

namespace Report.InsuranceTransactionAnalysis.ViewModels
{
    public partial class ClaimDateViewModel : SettingsSelectionBaseViewModel<IReportTheme>
    {
        private ClaimDateRange _claimDateRange;

        #region Constructor

        public ClaimDateViewModel(IFilterThemeService<IThemeEngineTheme> themeService)
            : base((IFilterThemeService)themeService)
        {
            ApplyTheme();
        }

        #endregion

        #region Properties

        public ClaimDateRange ClaimDateRange
        {
            get { return _claimDateRange; }
            // SetValue gets the property name and a delegate that writes back through this
            // property.
            set { SetValue(ref _claimDateRange, value, "ClaimDateRange", v => ClaimDateRange = v); }
        }

        #endregion

        #region Public Methods

        protected override void ApplyThemeAction(IReportTheme theme)
        {
            // A null theme leaves the current range unchanged, which is the type's default on
            // first construction.
            if (theme == null) return;
            ClaimDateRange = theme.ClaimDateRange;
        }

        #endregion
    }
}
