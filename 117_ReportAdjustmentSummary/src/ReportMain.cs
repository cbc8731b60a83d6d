/*
 * Registers the adjustment summary report with the host. It exposes fixed metadata such as tags,
 * category, version and required permission. It builds the report from serialized settings using
 * ReportModule, and it collects settings through FilterView using FilterModule.
 */
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Rallato.Persist.Core;
using Report.Common.ReportBase;
using System.Collections.Generic;

namespace Report.AdjustmentSummary
{
    public class ReportMain : BaseHTMLReportMain<AdjustmentSummaryReport>, IStandardReportTemplate
    {
        public object Glyph => null;
        public IEnumerable<string> Tags => new[] { "adjustment", "collections", "production", "YTD", "quantity", "percentage", "average", "provider", "credit", "charge", "finance charge", "late charge", "analysis" };
        public string Category => "Management";
        public decimal Version => 1M;
        public EPermission ESecurityPermission => EPermission.AnalysisSummaryReport;
        public string GUID => "C7D079AE-492A-4617-9EE6-28268BA06AF6";

        public override string Title => Properties.Resources.Title;

        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = GenerateReportFromSettings<Models.ReportOptionsData>(generationSettings, new ReportModule());
            // Returns true whatever the base method produced.
            return true;
        }

        public bool GetReportSettings(out ReportData data)
        {
            data = new ReportData
            {
                Description = Title,
                Settings = GetReportSettings<Models.ReportOptionsData>(new FilterModule(), typeof(View.FilterView)),
            };

            // A null Settings result makes this return false, so callers can tell that no settings
            // were obtained.
            return data.Settings != null;
        }
    }
}
