/*
 * Registers the insurance transaction analysis as a standard HTML report, with its category,
 * permission, tags and version. GetReportSettings shows the filter view and serializes the chosen
 * options. GenerateReportFromSettings later deserializes those settings and runs the report
 * through its module.
 */
using System.Collections.Generic;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Ninject.Modules;
using Report.Common.ReportBase;

namespace Report.InsuranceTransactionAnalysis
{
    public class ReportMain : BaseHTMLReportMain<InsuranceTransactionAnalysisReport>, IStandardReportTemplate
    {
        private readonly List<string> _tags = new List<string>() { "insurance", "plan", "claims", "payments", "adjustments" };

        #region IStandardReportTemplate Implementation

        public string Category => "Analysis";

        public EPermission ESecurityPermission => EPermission.InsClaimsOpen;

        public object Glyph => null;

        public string GUID => "FE3D0877-1B99-4680-9A6D-22A931C7070D";

        public IEnumerable<string> Tags => _tags;

        public override string Title => Properties.Resources.Title;

        public decimal Version => 1m;

        /// <summary>
        /// Returns true on every path; the data type and data come from the base class call.
        /// </summary>
        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            var results = GenerateReportFromSettings<Models.ReportOptionsData>(generationSettings, new InsuranceTransactionAnalysisModule());

            eDataType = results.Item1;
            data = results.Item2;
            return true;
        }

        public bool GetReportSettings(out ReportData data)
        {
            var options = GetReportOptions<Models.ReportOptionsData>(new InsuranceTransactionAnalysisFilterModule(), typeof(Views.FilterView));

            data = new ReportData();

            // When no options come back, this returns false and data stays an empty ReportData.
            // Otherwise the description uses the same Dental or Medical prefix as the report
            // header.
            if (options != null)
            {
                data.Description = options.UseDentalInsurancePlan ? $"Dental {Title}" : $"Medical {Title}";
                data.Settings = SerializeOptions(options);

                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Every set of options produces an HTML stream.
        /// </summary>
        protected override ERegisteredReportDataType GetReportDataType<TOptions>(TOptions options) => ERegisteredReportDataType.HTMLStream;
    }
}
