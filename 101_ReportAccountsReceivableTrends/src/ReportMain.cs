/*
 * Registers the report with the host. It supplies the title, GUID, tags, category, version and
 * required permission. GetReportSettings shows the filter view with FilterModule bindings and
 * returns the chosen options. GenerateReportFromSettings turns saved settings back into options of
 * the same type and builds the report with ReportModule bindings.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Report.Common.ReportBase;

namespace Report.AccountsReceivableTrends
{
    public class ReportMain : BaseHTMLReportMain<AccountsReceivableTrendsReport>, IStandardReportTemplate
    {
        #region Implementation of IStandardReportTemplate

        private readonly List<string> _tags = new List<string>
        {
            "aging",
            "analysis",
            "provider aging",
            "provider balance",
            "provider",
            "trends",
        };

        public IEnumerable<string> Tags => _tags;

        public object Glyph => null;

        public string Category => "Analysis";

        public decimal Version => 1.0m;

        public EPermission ESecurityPermission => EPermission.AgingReport;

        #endregion

        #region Overrides of BaseReportMain

        public override string Title => Properties.Resources.Title;

        public string GUID => "83059E8B-7A83-470B-9811-EF33658F5E77";

        #endregion

        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = GenerateReportFromSettings<Models.ReportOptionsData>(generationSettings, new ReportModule());
            // Always reports success; the data type and data come from the base generation call.
            return true;
        }

        public bool GetReportSettings(out Rallato.Common.Reports.ReportData data)
        {
            data = new ReportData
            {
                Description = this.Title,
                Settings = GetReportSettings<Models.ReportOptionsData>(new FilterModule(), typeof(Views.FilterView))
            };
            // A null Settings value from the filter step gives false.
            return data.Settings != null;
        }
    }
}
