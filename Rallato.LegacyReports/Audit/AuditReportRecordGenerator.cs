using System.Collections.Generic;
using System.Linq;
using Rallato.LegacyReports.Data;

namespace Rallato.LegacyReports.Audit
{
    /// <summary>
    /// The standard audit trail report: the audit entries of the chosen categories (all of them when the
    /// "All" box is checked).
    /// </summary>
    public class AuditReportRecordGenerator : AuditReportBaseGenerator
    {
        public AuditReportRecordGenerator()
        {
            SelectedAuditCategories = new List<EAuditCategory>();
            AllCategoriesChecked = true;
        }

        public List<EAuditCategory> SelectedAuditCategories { get; set; }
        public bool AllCategoriesChecked { get; set; }

        protected override string ReportName => "AUDIT.rtc";
        protected override string ReportDescription => "Audit Trail Report";

        protected override void FillOptions(RptRecordBuilder builder)
        {
            var categories = AllCategoriesChecked ? new List<byte>() : (SelectedAuditCategories ?? new List<EAuditCategory>()).Select(c => (byte)c).ToList();
            builder._dodaRec.SetCondensedBytes(categories);
        }
    }
}
