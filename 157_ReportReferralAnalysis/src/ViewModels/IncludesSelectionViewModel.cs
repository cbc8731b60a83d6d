/*
 * Holds the include, chart and sort choices marked with ThemeProperty, whose names match the
 * ReportTheme properties. It flags an error when no referral source is chosen. Every setter stores
 * its value with SetValue and then recomputes HasErrors, so the error state follows each change.
 */
#region Using Statements

using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;
using Report.ReferralAnalysis.Models;


#endregion

namespace Report.ReferralAnalysis.ViewModels
{
    public class IncludesSelectionViewModel : SettingsSelectionBaseViewModel
    {
        private bool _areOtherNonPersonIncluded;
        private bool _areOtherPersonIncluded;
        private bool _arePatientsIncluded;
        private bool _areChartsIncluded;
        private bool _areProductionAdjustmentsIncluded;
        private ReferralSort _referralSortBy;

        #region Constructor

        /// <summary>
        /// ApplyTheme runs first, so HasErrors reflects the theme's values rather than the field
        /// defaults, which are all false and would count as an error.
        /// </summary>
        public IncludesSelectionViewModel(IFilterThemeService filterThemeService)
            : base(filterThemeService)
        {
            ApplyTheme();
            this.HasErrors = GetHasError();
        }

        #endregion Constructor

        #region Public Properties

        [ThemeProperty] public bool AreOtherNonPersonIncluded
        {
            get { return _areOtherNonPersonIncluded; }
            set
            {
                SetValue(ref _areOtherNonPersonIncluded, value);
                this.HasErrors = GetHasError();
            }
        }

        [ThemeProperty] public bool AreOtherPersonIncluded
        {
            get { return _areOtherPersonIncluded; }
            set
            {
                SetValue(ref _areOtherPersonIncluded, value);
                this.HasErrors = GetHasError();
            }
        }

        [ThemeProperty] public bool ArePatientsIncluded
        {
            get { return _arePatientsIncluded; }
            set
            {
                SetValue(ref _arePatientsIncluded, value);
                this.HasErrors = GetHasError();
            }
        }

        /// <summary>
        /// Adjustments, charts and sort do not enter GetHasError. Their setters still recompute
        /// HasErrors, which they leave unchanged.
        /// </summary>
        [ThemeProperty] public bool AreProductionAdjustmentsIncluded
        {
            get { return _areProductionAdjustmentsIncluded; }
            set
            {
                SetValue(ref _areProductionAdjustmentsIncluded, value);
                this.HasErrors = GetHasError();
            }
        }

        [ThemeProperty] public bool AreChartsIncluded
        {
            get { return _areChartsIncluded; }
            set
            {
                SetValue(ref _areChartsIncluded, value);
                this.HasErrors = GetHasError();
            }
        }

        [ThemeProperty] public ReferralSort ReferralSortBy
        {
            get { return _referralSortBy; }
            set
            {
                SetValue(ref _referralSortBy, value);
                this.HasErrors = GetHasError();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// True only when the non-person, person and patient sources are all off. In that state,
        /// the source group from BuildPatientReferralsFilter would be empty parentheses, and
        /// BuildPatientReferralsParams would add only the two dates and the By type.
        /// </summary>
        private protected bool GetHasError()
        {
            return !AreOtherNonPersonIncluded
                   && !AreOtherPersonIncluded
                   && !ArePatientsIncluded;
        }

        #endregion
    }
}
