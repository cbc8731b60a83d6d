/*
 * Top-level filter view model for the referral analysis report. It holds the theme selector
 * through the base, plus three child selectors for production dates, referral dates and includes.
 * GetOptionsData turns the current selections into a ReportTheme through BuildTheme, then into the
 * ReportOptionsData the report reads.
 */
#region Using Statements

using Rallato.Common.Helpers;
using Report.Common.Services;
using Report.Common.ViewModels;
using Report.ReferralAnalysis.Models;

#endregion

namespace Report.ReferralAnalysis.ViewModels
{
    public class FilterViewModel : Common.ViewModels.FilterBaseViewModel
    {
        #region Private / Protected Members

        private DateOfProductionSelectionViewModel _dateOfProductionData;
        private DateOfReferralSelectionViewModel _dateOfReferralData;
        private IncludesSelectionViewModel _includesSelectionData;

        #endregion

        #region Override Methods

        /// <summary>
        /// Both help addresses are empty strings for this report.
        /// </summary>
        protected override string MainHelpCanadaURL => string.Empty;

        protected override string MainHelpUsUrl => string.Empty;

        #endregion

        #region Public Properties

        public DateOfProductionSelectionViewModel DateOfProductionData
        {
            get { return _dateOfProductionData; }
            set { SetValue(ref _dateOfProductionData, value); }
        }

        public DateOfReferralSelectionViewModel DateOfReferralData
        {
            get { return _dateOfReferralData; }
            set { SetValue(ref _dateOfReferralData, value); }
        }

        public IncludesSelectionViewModel IncludesSelectionData
        {
            get { return _includesSelectionData; }
            set { SetValue(ref _includesSelectionData, value); }
        }

        #endregion

        #region Constructors

        public FilterViewModel(
            IFilterThemeService<ReportTheme> filterThemeService,
            ThemeSelectionViewModel themesData,
            DateOfProductionSelectionViewModel dateOfProductionData,
            DateOfReferralSelectionViewModel dateOfReferralData,
            IncludesSelectionViewModel includesSelectionData) :
                base(filterThemeService, themesData, HelpTopic.ReferralAnalysis)
        {
            // While the base constructor runs, these three properties are still null; they are set
            // here afterwards.
            DateOfProductionData = dateOfProductionData;
            DateOfReferralData = dateOfReferralData;
            IncludesSelectionData = includesSelectionData;
        }

        #endregion

        /// <summary>
        /// BuildTheme's result is cast with as, so FromTheme receives null unless it is a
        /// ReportTheme. FromTheme also requires all four dates to be set and throws
        /// ArgumentNullException otherwise.
        /// </summary>
        public override object GetOptionsData()
        {
            return ReportOptionsData.FromTheme(BuildTheme() as ReportTheme);
        }
    }
}
