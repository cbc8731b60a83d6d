/*
 * Top-level filter for the provider aging report. It holds the provider, billing type and includes
 * sub-view models, and passes the theme service, the theme selector and the report's help topic to
 * the base. GetOptionsData wraps the theme built from the current selections into
 * ReportOptionsData. The constructor assigns the sub-models through their property setters.
 */
using System;
using Report.Common.Services;
using Report.ProviderAging.Models;
using Report.Common.ViewModels;

namespace Report.ProviderAging.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        private SelectProviderViewModel _selectProviderData;
        private SelectBillingTypeViewModel _selectBillingTypeData;
        private IncludesViewModel _includesData;

        public FilterViewModel(IFilterThemeService<ReportTheme> filterThemeService, ThemeSelectionViewModel themeSelectionViewModel, SelectProviderViewModel selectProviderViewModel,
                               SelectBillingTypeViewModel selectBillingTypeViewModel, IncludesViewModel includesViewModel)
            : base(filterThemeService, themeSelectionViewModel, Rallato.Common.Helpers.HelpTopic.Provider_Aging_Report)
        {
            SelectProviderData = selectProviderViewModel;
            SelectBillingTypeData = selectBillingTypeViewModel;
            IncludesData = includesViewModel;
        }

        /// <summary>
        /// Both help URL overrides return empty strings for this report.
        /// </summary>
        protected override string MainHelpCanadaURL
        {
            get { return string.Empty; }
        }

        protected override string MainHelpUsUrl
        {
            get { return string.Empty; }
        }

        #region Overridden methods

        /// <summary>
        /// BuildTheme is called at request time, so the options reflect the selections current at
        /// that moment.
        /// </summary>
        public override Object GetOptionsData()
        {
            return new ReportOptionsData(BuildTheme());
        }

        #endregion //Overridden methods

        #region Properties

        public SelectProviderViewModel SelectProviderData
        {
            get { return _selectProviderData; }
            set { SetValue(ref _selectProviderData, value); }
        }

        public SelectBillingTypeViewModel SelectBillingTypeData
        {
            get { return _selectBillingTypeData; }
            set { SetValue(ref _selectBillingTypeData, value); }
        }

        public IncludesViewModel IncludesData
        {
            get { return _includesData; }
            set { SetValue(ref _includesData, value); }
        }

        #endregion //Properties
    }
}
