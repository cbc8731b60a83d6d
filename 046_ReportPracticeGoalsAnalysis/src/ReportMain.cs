/*
 * Registers the report with the host. It supplies identity and catalog metadata, builds the
 * settings screen from FilterModule and FilterView, and generates output from saved settings
 * through ReportModule. Each path creates its own Ninject module, so the filter and generation
 * paths get separate connections and unit-of-work instances.
 */
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Report.Common.ReportBase;
using Report.PracticeGoalsAnalysis.Models;
using Report.PracticeGoalsAnalysis.Views;
using System.Collections.Generic;
using System.Globalization;

namespace Report.PracticeGoalsAnalysis
{
    public class ReportMain : BaseHTMLReportMain<PracticeGoalsAnalysisReport>, IStandardReportTemplate, IRegisteredReportTemplate, IReportTemplate
    {
        public object Glyph => null;

        private readonly List<string> _tags = new List<string>
        {
            "goal",
            "goals",
            "production",
            "daily",
            "weekly",
            "monthly",
            "yearly",
            "comparison"
        };
        public IEnumerable<string> Tags => _tags;

        public string Category => "Analysis";

        public decimal Version => 1;

        public EPermission ESecurityPermission => EPermission.ReportsOpen | EPermission.PracticeAnalysis;

        public override string Title => "Practice Goals Analysis";

        public string GUID => "A81EF522-C9CC-49EA-93AA-396A7BEE5C5D";

        /// <summary>
        /// Returns true whatever the outcome; the generic base overload fills both out values.
        /// </summary>
        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = GenerateReportFromSettings<ReportOptionsData>(generationSettings, new ReportModule());
            
            return true;
        }

        public bool GetReportSettings(out Rallato.Common.Reports.ReportData data)
        {
            data = new Rallato.Common.Reports.ReportData
            {
                Description = Title,

                Settings = GetReportSettings<ReportOptionsData>(new FilterModule(), typeof(FilterView))
            };

            // A null Settings from the base call reports false.
            return data.Settings != null;
        }

        protected override CultureInfo BuildReportCultureInfo()
        {
            var culture = base.BuildReportCultureInfo();

            // Pattern 0 shows negative currency in parentheses, e.g. -5 as ($5.00) in a dollar
            // culture, instead of with a minus sign.
            culture.NumberFormat.CurrencyNegativePattern = 0;

            return culture;
        }
    }
}
