/*
 * Holds the options for one report run as a flat copy of a ReportTheme. The theme constructor
 * copies the theme's display name, provider list, section flags and date-range choices. The
 * parameterless constructor only starts empty provider and adjustment lists. Clone makes a deep
 * copy by writing the object to XML in memory and reading it back, so the public read-write
 * properties that XmlSerializer handles travel with the copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Report.Common.Models;

namespace Report.PracticeGoalsAnalysis.Models
{
    public class ReportOptionsData : ICloneable
    {
        public ReportOptionsData(ReportTheme theme)
        {
            Theme = theme.DisplayName;
            UseProcedureDate = theme.UseProcedureDate;
            HideInactive = theme.HideInactive;
            // The list is shared by reference with the theme, so changes to SelectedProviders also
            // change theme.Providers until this object is cloned.
            SelectedProviders = theme.Providers;
            IsProductionAdjustmentsIncluded = theme.IsProductionAdjustmentsIncluded;
            IsAnalysisByDayIncluded = theme.IsAnalysisByDayIncluded;
            IsAnalysisByWeekIncluded = theme.IsAnalysisByWeekIncluded;
            IsAnalysisByMonthIncluded = theme.IsAnalysisByMonthIncluded;
            IsAnalysisByYearIncluded = theme.IsAnalysisByYearIncluded;
            IsComparisonChartIncluded = theme.IsComparisonChartIncluded;

            IsCurrentSelected = theme.IsCurrentSelected;
            IsPreviousSelected = theme.IsPreviousSelected;
            IsRangeSelected = theme.IsRangeSelected;
            RangeStart = theme.RangeStart;
            RangeEnd = theme.RangeEnd;

            CurrentDateRange = theme.CurrentDateRange;
            PreviousDateRange = theme.PreviousDateRange;
            ManualRangeStart = theme.ManualRangeStart;
            ManualRangeEnd = theme.ManualRangeEnd;
        }

        /// <summary>
        /// XmlSerializer needs this constructor to rebuild the object in Clone. Adjustments is set
        /// only here, so an instance built from a theme keeps a null Adjustments list, and
        /// Providers stays null after either constructor.
        /// </summary>
        public ReportOptionsData()
        {
            SelectedProviders = new List<string>();
            Adjustments = new List<int>();
        }

        public string Theme { get; set; }
        public bool HideInactive { get; set; }
        public List<string> SelectedProviders { get; set; }
        public List<int> Adjustments { get; set; }
        public string Providers { get; set; }
        public bool IsProductionAdjustmentsIncluded { get; set; }
        public bool IsAnalysisByDayIncluded { get; set; }
        public bool IsAnalysisByWeekIncluded { get; set; }
        public bool IsAnalysisByMonthIncluded { get; set; }
        public bool IsAnalysisByYearIncluded { get; set; }
        public bool IsComparisonChartIncluded { get; set; }
        public bool IsCurrentSelected { get; set; }
        public bool IsPreviousSelected { get; set; }
        public bool IsRangeSelected { get; set; }
        public bool UseProcedureDate { get; set; }
        public DateTime RangeStart { get; set; }
        public DateTime RangeEnd { get; set; }
        public FilterDateRangeShort CurrentDateRange { get; set; }
        public FilterDateRangeLong PreviousDateRange { get; set; }
        public DateTime? ManualRangeStart { get; set; }
        public DateTime? ManualRangeEnd { get; set; }

        public ReportOptionsData Clone()
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(GetType());
                serializer.Serialize(stream, this);
                // Rewinds the stream so Deserialize reads the XML that was just written. Without
                // this, reading would start at the end of the stream and fail.
                stream.Position = 0;
                return serializer.Deserialize(stream) as ReportOptionsData;
            }
        }
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
