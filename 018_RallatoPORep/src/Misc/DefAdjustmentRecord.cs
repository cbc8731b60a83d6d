using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Adjustment types are FullDef rows with DefType fixed to Adjustment. A description that
    /// starts with '+' is a charge (debit) adjustment.
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.Adjustment)]
    public class DefAdjustmentRecord : Persistent
    {
        private byte _defId;
        private string _description;

        public DefAdjustmentRecord() { }

        public DefAdjustmentRecord(int defId, IConnection con) => Load<DefAdjustmentRecord>((byte)defId, con);

        [ColumnMapping("DefId")]
        [KeyColumn]
        public byte DefId
        {
            get => _defId;
            set
            {
                if (_defId != value)
                {
                    Dirty = true;
                    _defId = value;
                }
            }
        }

        /// <summary>
        /// The definition id under the name the adjustment records use.
        /// </summary>
        public byte Id => DefId;

        [ColumnMapping("Descript")]
        public string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        public override bool Insert(IConnection con = null) => DefSaver.Insert(EDefTypes.Adjustment, Description, ref _defId, con);
    }
}
