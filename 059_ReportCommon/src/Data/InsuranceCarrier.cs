using Rallato.Persist;

namespace Report.Common.Data
{
    /// <summary>
    /// An insurance carrier (InsCarrier) as the carrier range filters look it up by name; insFlag tells
    /// dental (0) from medical (1) carriers.
    /// </summary>
    [TableMapping("InsCarrier")]
    [DefineFilter("NameFilter", "insFlag = ? AND insCoName LIKE ?", "@InsFlag", "@Name")]
    public class InsuranceCarrier : Persistent
    {
        [ColumnMapping("insId"), KeyColumn]
        public int Id { get; set; }

        [ColumnMapping("insFlag")]
        public short InsuranceFlag { get; set; }

        [ColumnMapping("insCoName")]
        public string Name { get; set; }

        [ColumnMapping("groupName")]
        public string Group { get; set; }

        [ColumnMapping("groupNum")]
        public string GroupNumber { get; set; }
    }
}
