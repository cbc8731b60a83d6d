using Rallato.Common;
using Rallato.Persist;

namespace Report.Common.Models
{
    /// <summary>
    /// A procedure code category: a practice definition (FullDef) of type ProcCodeCat.
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.ProcCodeCat)]
    public class ProcedureCodeCategory : Persistent
    {
        [ColumnMapping("DefId"), KeyColumn]
        public byte Id { get; set; }

        [ColumnMapping("Descript")]
        public string Description { get; set; }
    }
}
