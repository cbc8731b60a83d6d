/*
 * Holds the Included checkboxes: the year, month, week and day analysis sections, the comparison
 * chart and production adjustments. Each flag carries ThemeProperty and is stored through
 * SetValue. The public constructor applies the injected theme so the boxes start from its values.
 */
using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;
using Report.Common.ViewModels.NonGeneric;

namespace Report.PracticeGoalsAnalysis.ViewModels
{
    public class IncludedViewModel : SettingsSelectionBaseViewModel
    {
        /// <summary>
        /// This protected path passes a null theme service and skips ApplyTheme, so every flag
        /// starts false.
        /// </summary>
        protected IncludedViewModel() : base(null)
        {
        }

        public IncludedViewModel(IFilterThemeService<IThemeEngineTheme> themeService) : base(themeService)
        {
            // Called only here, after base(themeService) has received the service to read from.
            ApplyTheme();
        }

        private bool _isComparisonChartIncluded;
        [ThemeProperty]
        public bool IsComparisonChartIncluded
        {
            get => _isComparisonChartIncluded;
            set => SetValue(ref _isComparisonChartIncluded, value);
        }

        private bool _isAnalysisByYearIncluded;
        [ThemeProperty]
        public bool IsAnalysisByYearIncluded
        {
            get => _isAnalysisByYearIncluded;
            set => SetValue(ref _isAnalysisByYearIncluded, value);
        }

        private bool _isAnalysisByMonthIncluded;
        [ThemeProperty]
        public bool IsAnalysisByMonthIncluded
        {
            get => _isAnalysisByMonthIncluded;
            set => SetValue(ref _isAnalysisByMonthIncluded, value);
        }

        private bool _isAnalysisByWeekIncluded;
        [ThemeProperty]
        public bool IsAnalysisByWeekIncluded
        {
            get => _isAnalysisByWeekIncluded;
            set => SetValue(ref _isAnalysisByWeekIncluded, value);
        }

        private bool _isAnalysisByDayIncluded;
        [ThemeProperty]
        public bool IsAnalysisByDayIncluded
        {
            get => _isAnalysisByDayIncluded;
            set => SetValue(ref _isAnalysisByDayIncluded, value);
        }


        /// <summary>
        /// The transaction filter adds its Financial adjustment branch only when the options'
        /// IsProductionAdjustmentsIncluded is true.
        /// </summary>
        private bool _isProductionAdjustmentsIncluded;
        [ThemeProperty]
        public bool IsProductionAdjustmentsIncluded
        {
            get => _isProductionAdjustmentsIncluded;
            set => SetValue(ref _isProductionAdjustmentsIncluded, value);
        }
    }
}
