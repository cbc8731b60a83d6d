using Rallato.Common;
using Rallato.Persist;

namespace Report.Common.Models
{
    /// <summary>
    /// A billing type: a practice definition (FullDef) of type BillingType.
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.BillingType)]
    public class BillingType : Persistent
    {
        [ColumnMapping("DefId"), KeyColumn]
        public byte Id { get; set; }

        [ColumnMapping("Descript")]
        public string Description { get; set; }

        public override string ToString() => Description;
    }
}
