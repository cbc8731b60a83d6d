using System;
using Rallato.Persist;

namespace Rallato.LegacyReports.Data
{
    /// <summary>
    /// A report kept in the practice's report batch (admin.reports); its body is the blob, or for a
    /// text report a note whose id is the report's id.
    /// </summary>
    [TableMapping("Reports")]
    public class ReportsRecord : Persistent, IReportsRecord
    {
        [ColumnMapping("RptId"), AutoNumber]
        public int ReportId { get; set; }

        [ColumnMapping("RptName")]
        public string Name { get; set; }

        [ColumnMapping("Descript")]
        public string Description { get; set; }

        [ColumnMapping("RptDate")]
        public DateTime Date { get; set; }

        [ColumnMapping("RptStatus")]
        public EReportStatus RStatus { get; set; }

        [ColumnMapping("RptType")]
        public EReportType RType { get; set; }

        [ColumnMapping("RptData")]
        public byte[] DodaBlob { get; set; }
    }
}
