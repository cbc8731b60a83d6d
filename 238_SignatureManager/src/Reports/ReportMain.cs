/*
 * Registers the list report with the reporting framework, supplying its catalogue metadata, the
 * required permissions and a fixed GUID. Generation is handed to the base class together with an
 * empty dependency module.
 */
namespace SignatureManager.Reports
{
    using System.Collections.Generic;

    using Rallato.Common.Reports;
    using Rallato.Common.Security;

    using Report.Common.ReportBase;

    /// <summary>
    /// Empty module: the list report needs no extra bindings beyond what the base generator
    /// provides.
    /// </summary>
    internal class ReportModule : Ninject.Modules.NinjectModule
    {
        public override void Load()
        {
        }
    }

    public class ReportMain : BaseHTMLReportMain<ListReport>, IReportTemplate
    {
        private readonly List<string> _tags = new List<string>();

        public object Glyph => null;

        public IEnumerable<string> Tags => this._tags;

        public string Category => "Management";

        public decimal Version => 1M;

        /// <summary>
        /// Flag combination: both the clinical notes permission and the reports-open permission are
        /// part of the requirement.
        /// </summary>
        public EPermission ESecurityPermission => EPermission.ClinicalNotes | EPermission.ReportsOpen;

        public string GUID => "6740855E-9B83-47C7-8F5F-E9C2B0E968B8";

        public override string Title => "Signature Manager List";

        /// <summary>
        /// The base call produces both out values as a tuple, and this method reports success
        /// unconditionally.
        /// </summary>
        public bool GenerateReportFromSettings(ListReportOptionsData generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = this.GenerateReportFromSettings(generationSettings, new ReportModule(), false);

            return true;
        }
    }
}
