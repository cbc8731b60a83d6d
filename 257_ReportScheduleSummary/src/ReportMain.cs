/*
 * Describes the schedule summary report to the host through IStandardReportTemplate metadata and
 * runs its two steps through base-class helpers. GetReportSettings builds the options with
 * FilterModule and FilterView, and GenerateReportFromSettings reads serialized ReportOptionsData
 * with ReportModule.
 */
namespace Report.ScheduleSummary
{
    using System.Collections.Generic;
    using Rallato.Common.Reports;
    using ReportData = Rallato.Common.Reports.ReportData;
    using Rallato.Common.Security;
    using Ninject;
    using Ninject.Modules;
    using Report.Common.ReportBase;
    using Report.ScheduleSummary.Models;
    using Report.ScheduleSummary.Views;

    public class ReportMain : BaseHTMLReportMain<ScheduleSummaryReport>, IStandardReportTemplate
    {
        /// <summary>
        /// Search keywords exposed through Tags; the list itself is returned, not a copy.
        /// </summary>
        private readonly List<string> _tags = new List<string>()
        {
            "statistics",
            "schedule",
            "analysis",
            "trends",
            "provider",
            "appointment",
            "time",
            "unscheduled",
            "unfilled",
            "available",
            "new patients",
            "broken"
        };

        public IEnumerable<string> Tags => this._tags;

        public object Glyph => null;

        public string Category => "Management";

        public decimal Version => 1m;

        public EPermission ESecurityPermission => EPermission.AnalysisSummaryReport;

        public override string Title => "Schedule Summary Report";

        public string GUID => "15836E1C-BE83-4649-AADB-123C0C844C27";

        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = this.GenerateReportFromSettings<ReportOptionsData>(generationSettings, new ReportModule());
            // Reports success whatever the base method produced; eDataType and data carry its
            // outcome.
            return true;
        }

        public bool GetReportSettings(out ReportData data)
        {
            data = new ReportData
            {
                Description = this.Title,
                Settings = this.GetReportSettings<ReportOptionsData>(new FilterModule(), typeof(FilterView))
            };

            // False when the base method yields no settings; data still holds a ReportData whose
            // description is the title.
            return data.Settings != null;
        }
    }
}
