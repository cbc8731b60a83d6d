/*
 * View model for the report's optional parts: the provider sections, the monthly goals, three
 * charts, and whether double time is counted. Each flag carries ThemePropertyAttribute and is
 * stored through SetValue with its property name. ApplyTheme runs once after the base constructor
 * has taken the theme service.
 */
using Rallato.Controls.WPF.MVVM;
using Report.Common.Services.NonGeneric;
using Report.Common.Services;
using Report.Common.ViewModels.NonGeneric;

namespace Report.ScheduledProductionForecast.ViewModels
{
    public class IncludesViewModel : SettingsSelectionBaseViewModel
    {
        public IncludesViewModel(IFilterThemeService filterThemeService) : base(filterThemeService)
        {
            // Runs after the base constructor so the theme service is already in place when the
            // flags are first set.
            ApplyTheme();
        }

        /// <summary>
        /// Whether the per-provider sections appear in the report.
        /// </summary>
        [Report.Common.Services.ThemePropertyAttribute]
        public bool AreProviderSectionsIncluded
        {
            get
            {
                return _areProviderSectionsIncluded;
            }
            set
            {
                SetValue(ref _areProviderSectionsIncluded, value, "AreProviderSectionsIncluded");
            }
        }

        /// <summary>
        /// Whether the monthly goal tables appear.
        /// </summary>
        [Report.Common.Services.ThemePropertyAttribute]
        public bool AreMonthlyGoalsIncluded
        {
            get
            {
                return _areMonthlyGoalsIncluded;
            }
            set
            {
                SetValue(ref _areMonthlyGoalsIncluded, value, "AreMonthlyGoalsIncluded");
            }
        }

        /// <summary>
        /// Whether the chart of scheduled against unscheduled time appears.
        /// </summary>
        [Report.Common.Services.ThemePropertyAttribute]
        public bool IsScheduledVsNotScheduledChartIncluded
        {
            get
            {
                return _isScheduledVsNotScheduledChartIncluded;
            }
            set
            {
                SetValue(ref _isScheduledVsNotScheduledChartIncluded, value, "IsScheduledVsNotScheduledChartIncluded");
            }
        }

        /// <summary>
        /// Whether the chart of scheduled production against goal appears.
        /// </summary>
        [Report.Common.Services.ThemePropertyAttribute]
        public bool IsScheduledVsGoalChartIncluded
        {
            get
            {
                return _isScheduledVsGoalChartIncluded;
            }
            set
            {
                SetValue(ref _isScheduledVsGoalChartIncluded, value, "IsScheduledVsGoalChartIncluded");
            }
        }

        /// <summary>
        /// Whether the chart comparing provider goals appears.
        /// </summary>
        [Report.Common.Services.ThemePropertyAttribute]
        public bool IsProviderGoalsComparisonChartIncluded
        {
            get
            {
                return _isProviderGoalsComparisonChartIncluded;
            }
            set
            {
                SetValue(ref _isProviderGoalsComparisonChartIncluded, value, "IsProviderGoalsComparisonChartIncluded");
            }
        }

        /// <summary>
        /// Whether double-booked time is counted in the scheduled minutes.
        /// </summary>
        [Report.Common.Services.ThemePropertyAttribute]
        public bool IsDoubleTimeIncluded
        {
            get
            {
                return _isDoubleTimeIncluded;
            }
            set
            {
                SetValue(ref _isDoubleTimeIncluded, value, "IsDoubleTimeIncluded");
            }
        }

        private bool _areProviderSectionsIncluded;
        private bool _areMonthlyGoalsIncluded;
        private bool _isScheduledVsNotScheduledChartIncluded;
        private bool _isScheduledVsGoalChartIncluded;
        private bool _isProviderGoalsComparisonChartIncluded;
        private bool _isDoubleTimeIncluded;
    }
}
