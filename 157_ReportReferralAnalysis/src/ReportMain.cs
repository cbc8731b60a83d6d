/*
 * Registers the Referral Analysis report with the host, supplying its tags, category, permission,
 * version and fixed identifier. GetReportSettings shows FilterView with the services of
 * FilterModule to collect the options, and reports success only when settings come back.
 * GenerateReportFromSettings passes the stored settings bytes, together with ReportModule, to the
 * base class. The base class then produces the report data as ReportOptionsData.
 */
using System.Collections.Generic;
using Rallato.Common.Interfaces;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Ninject.Modules;
using Report.Common.ReportBase;
using Report.ReferralAnalysis.Models;
using Report.ReferralAnalysis.View;

namespace Report.ReferralAnalysis
{
    public class ReportMain : BaseHTMLReportMain<ReferralAnalysisReport>, IStandardReportTemplate, IRegisteredReportTemplate, IReportTemplate
    {
        #region Properties
        private readonly List<string> _tags = new List<string> { "referral", "referred by", "dr/other", "production", "analysis" };

        public IEnumerable<string> Tags => _tags;
        public object Glyph => null;
        public string Category => "Analysis";
        public decimal Version => new decimal(1.0);

        public EPermission ESecurityPermission => EPermission.ReferralAnalysis;

        public override string Title => "Referral Analysis";

        public string GUID => "688AD505-9078-4BC7-9144-83E4131A777F";
        #endregion

        #region Constructor
        public ReportMain()
        {
        }
        #endregion

        #region Public members
        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = GenerateReportFromSettings<ReportOptionsData>(generationSettings, new ReportModule());
            // True is returned regardless of the outcome; results reach the caller only through
            // the out values.
            return true;
        }

        public bool GetReportSettings(out Rallato.Common.Reports.ReportData data)
        {
            data = new Rallato.Common.Reports.ReportData()
            {
                Description = Title,
                Settings = GetReportSettings<ReportOptionsData>(new FilterModule(), typeof(FilterView)),
            };
            // A null Settings value, such as when no settings were produced, returns false.
            return data.Settings != null;
        }
        #endregion
    }
}
