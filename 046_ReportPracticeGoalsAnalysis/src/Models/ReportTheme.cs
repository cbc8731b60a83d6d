/*
 * Defines the saved report theme for the practice goals analysis: which providers to show, which
 * analysis sections and charts to include, and how the report period is chosen. The four range
 * dates are marked to be ignored by JSON and data-contract serialization, so their values do not
 * survive a round trip through those serializers. The selection flags and the enum ranges are
 * kept. OnSave resets the period settings of modes that are not selected back to monthly values,
 * and OnLoad refreshes the manual range only for themes without a BasedOn.
 */
using System;
using Newtonsoft.Json;
using Report.Common.Models;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Report.Common.Services;
using Report.Common.Properties;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Helpers;


namespace Report.PracticeGoalsAnalysis.Models
{
    public interface IReportTheme : IProvidersAwareTheme
    {
        bool IsProductionAdjustmentsIncluded { get; set; }
        bool IsAnalysisByDayIncluded { get; set; }
        bool IsAnalysisByWeekIncluded { get; set; }
        bool IsAnalysisByMonthIncluded { get; set; }
        bool IsAnalysisByYearIncluded { get; set; }
        bool IsComparisonChartIncluded { get; set; }
    }

    public class ReportTheme : ReportThemeBase, IReportTheme, ITransactionsByAwareTheme
    {
        /// <summary>
        /// Uses the default resource text as both name and display name. GetDefaultTheme returns a
        /// theme built this way.
        /// </summary>
        public ReportTheme() : this(Resources.ThemeDefault, Resources.ThemeDefault, EThemeType.DefaultTheme)
        {
        }

        /// <summary>
        /// The defaults turn on production adjustments, day analysis and the comparison chart,
        /// select the previous-period mode with monthly ranges, and take the manual range from
        /// DateTimeExtensions.PrevMonthStart and PrevMonthEnd applied to today.
        /// </summary>
        public ReportTheme(string name, string displayName, EThemeType type)
        {
            ThemeName = name;
            ThemeType = type;
            DisplayName = displayName;
            Providers = new List<string>();
            IsProductionAdjustmentsIncluded = true;
            IsAnalysisByDayIncluded         = true;
            IsComparisonChartIncluded       = true;
            IsPreviousSelected              = true;
            CurrentDateRange         = FilterDateRangeShort.Month;
            PreviousDateRange        = FilterDateRangeLong.Month;
            RangeStart               = ( DateTime.Today );
            RangeEnd                 = ( DateTime.Today );
            ManualRangeStart         = DateTimeExtensions.PrevMonthStart(DateTime.Today);
            ManualRangeEnd           = DateTimeExtensions.PrevMonthEnd(DateTime.Today);

        }

        public List<string> Providers { get; set; }
        public bool HideInactive { get; set; }
        public bool UseProcedureDate { get; set; }
        public bool IsProductionAdjustmentsIncluded { get; set; }
        public bool IsAnalysisByDayIncluded { get; set; }
        public bool IsAnalysisByWeekIncluded { get; set; }
        public bool IsAnalysisByMonthIncluded { get; set; }
        public bool IsAnalysisByYearIncluded { get; set; }
        public bool IsComparisonChartIncluded { get; set; }
        public bool IsCurrentSelected { get; set; }
        public bool IsPreviousSelected { get; set; }
        public bool IsRangeSelected { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public DateTime RangeStart { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public DateTime RangeEnd { get; set; }
        public FilterDateRangeShort CurrentDateRange { get; set; }
        public FilterDateRangeLong PreviousDateRange { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public DateTime? ManualRangeStart { get; set; }
        [JsonIgnore, IgnoreDataMember]
        public DateTime? ManualRangeEnd { get; set; }

        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }

        public override void OnSave()
        {
            // Replaces the manual dates whenever the current or previous mode is chosen, so
            // user-entered manual dates are kept only when neither flag is set.
            if ( IsCurrentSelected || IsPreviousSelected )
            {
                ManualRangeStart = DateTimeExtensions.PrevMonthStart( DateTime.Today );
                ManualRangeEnd   = DateTimeExtensions.PrevMonthEnd( DateTime.Today );
            }

            // PreviousDateRange is kept only when neither the current nor the range flag is set,
            // and CurrentDateRange likewise only when neither the previous nor the range flag is
            // set. Example: with only IsCurrentSelected true, the manual range and
            // PreviousDateRange are reset, and CurrentDateRange keeps its value.
            if ( IsCurrentSelected || IsRangeSelected )
            {
                PreviousDateRange = FilterDateRangeLong.Month;
            }

            if ( IsPreviousSelected || IsRangeSelected )
            {
                CurrentDateRange = FilterDateRangeShort.Month;
            }
        }

        public override void OnLoad()
        {
            // Themes with a BasedOn keep whatever manual range they already hold; the others get
            // it recomputed from today on every load.
            if ( BasedOn == null )
            {
                ManualRangeStart = DateTimeExtensions.PrevMonthStart( DateTime.Today );
                ManualRangeEnd   = DateTimeExtensions.PrevMonthEnd( DateTime.Today );
            }
        }
    }
}
