using Rallato.Persist;

namespace Report.Common.Data
{
    /// <summary>
    /// The running audit number of an audited report, kept (encoded) in the description of a practice
    /// definition whose type is the report's definition type.
    /// </summary>
    [TableMapping("FullDef")]
    [DefineFilter("ReportTypeFilter", "DefType = ?", "@DefType")]
    public class AuditNumber : Persistent
    {
        [ColumnMapping("DefType"), KeyColumn]
        public byte Type { get; set; }

        [ColumnMapping("DefId"), KeyColumn]
        public byte DefId { get; set; }

        [ColumnMapping("Descript")]
        public string Description { get; set; }
    }
}
