/*
 * Registers the payment summary report with the host. GetReportSettings shows FilterView with
 * FilterModule bindings to collect a ReportOptionsData. GenerateReportFromSettings reads those
 * options back from bytes and produces the report with ReportModule bindings. The remaining
 * properties give the listing, category, version and permission details.
 */
using System;
using System.Collections.Generic;

using Rallato.Common.Repository;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

using Ninject.Modules;

using Report.Common.ReportBase;
using Report.PaymentSummary.Data;
using Report.PaymentSummary.Models;
using Report.PaymentSummary.Properties;
using Report.PaymentSummary.View;

namespace Report.PaymentSummary
{
    public class ReportMain : BaseHTMLReportMain<PaymentSummaryReport>, IStandardReportTemplate, IRegisteredReportTemplate
    {
        public object Glyph => null;

        public IEnumerable<string> Tags => new string[] { "payment", "YTD", "quantity", "average", "percentage", "provider", "analysis" };

        public string Category => "Management";

        public decimal Version => 1M;

        public EPermission ESecurityPermission => EPermission.ReportsOpen;

        public string GUID => "D371DB40-7A6C-492D-B545-644D47C40E95";

        public override string Title => Resources.Title;

        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = this.GenerateReportFromSettings<ReportOptionsData>(generationSettings, new ReportModule());

            // The return value is always true; the outcome of generation travels in eDataType and
            // data.
            return true;
        }

        public bool GetReportSettings(out Rallato.Common.Reports.ReportData data)
        {
            data = new()
            {
                Description = this.Title,
                Settings = this.GetReportSettings<ReportOptionsData>(new FilterModule(), typeof(FilterView))
            };

            // False when no settings were produced.
            return data.Settings != null;
        }
    }
}
