using Rallato.Persist;

namespace Report.Common.Models
{
    /// <summary>
    /// A continuing care (recall) type. The practice's own types are the rows without a patient.
    /// </summary>
    [TableMapping("RecallType")]
    [DefineFilter("DefualtTypesFilterKey", "patid = 0", new string[0])]
    public class CCType : Persistent
    {
        [ColumnMapping("recallid"), KeyColumn]
        public short Id { get; set; }

        [ColumnMapping("patid"), KeyColumn]
        public int PatientId { get; set; }

        [ColumnMapping("name")]
        public string Name { get; set; }

        [ColumnMapping("descript")]
        public string Description { get; set; }
    }
}
