/*
 * View model for the report's filter screen. It holds the includes, provider-selection and
 * continuing-care-selection sub view models, and forwards the selected-type count from the
 * selection model to the includes model so the includes panel can see it. It produces report
 * options built from the current theme.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Patient;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.ViewModels;
using Report.Common.ViewModels.NonGeneric;
using Report.ContinuingCareStatistics.Models;
using System.Windows;

namespace Report.ContinuingCareStatistics.ViewModels
{
    public class FilterViewModel : FilterBaseViewModel
    {
        #region Fields

        private SelectProviderViewModel _selectProviderData;
        private CCSelectionViewModel _ccSelectionData;
        private IncludesViewModel _includesData;
        #endregion


        #region Constructors

        /// <summary>
        /// This is the default constructor for the filter view model.
        /// </summary>
        /// <param name="filterThemeService">The theme service.</param>
        /// <param name="themeSelectionData">The view model for the theme selection.</param>
        /// <param name="includesData">The view model for the include options.</param>
        /// <param name="selectProviderData"></param>
        public FilterViewModel(IFilterThemeService<ReportTheme> filterThemeService, ThemeSelectionViewModel themeSelectionData,
            IncludesViewModel includesData, SelectProviderViewModel selectProviderData, CCSelectionViewModel ccSelectionData)
            : base(filterThemeService, themeSelectionData, HelpTopic.ReportingManagementContinuingCareDue)
        {
            // IncludesData must be set before the subscription below, because the handler writes
            // into it.
            IncludesData = includesData;
            SelectProviderData = selectProviderData;
            CCSelectionData = ccSelectionData;
            // The weak subscription lets the selection model raise events without keeping this
            // view model alive. It is attached to the instance passed in, so replacing
            // CCSelectionData later does not move the handler.
            WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.AddHandler(ccSelectionData, "PropertyChanged", (s, e) =>
            {
                OnCCTypesSelectionChanged(e);
            });
        }

        #endregion

        #region Properties
        public IncludesViewModel IncludesData
        {
            get { return _includesData; }
            set { SetValue(ref _includesData, value); }
        }
        public SelectProviderViewModel SelectProviderData {
            get { return _selectProviderData; }
            set { SetValue(ref _selectProviderData, value); }
        }
        public CCSelectionViewModel CCSelectionData
        {
            get { return _ccSelectionData; }
            set { SetValue(ref _ccSelectionData, value); }
        }
        /// <summary>
        /// Both help URLs are empty strings.
        /// </summary>
        protected override string MainHelpCanadaURL => string.Empty;

        protected override string MainHelpUsUrl => string.Empty;
        #endregion

        #region Methods
        /// <summary>
        /// BuildTheme's result is cast with `as`, so any theme that is not a ReportTheme reaches
        /// ReportOptionsData as null.
        /// </summary>
        public override object GetOptionsData()
        {
            return new ReportOptionsData(BuildTheme() as ReportTheme);
        }


        /// <summary>
        /// Only changes to "SelectedCount" are copied; other property changes from the selection
        /// model are ignored.
        /// </summary>
        private void OnCCTypesSelectionChanged(PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedCount")
            {
                IncludesData.CCTypesSelectedCount = CCSelectionData.SelectedCount;
            }
        }
        #endregion
    }
}
