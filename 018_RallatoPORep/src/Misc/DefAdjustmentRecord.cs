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

        /// <summary>The credit adjustment types: every adjustment type whose description does not start with '+'.</summary>
        public static System.Collections.Generic.List<DefAdjustmentRecord> LoadAllCreditAdjustments()
        {
            return EntityCollection<DefAdjustmentRecord>.LoadAll().FindAll(r => r.Description == null || !r.Description.StartsWith("+"));
        }

        /// <summary>Every adjustment type of the practice.</summary>
        public static EntityCollection<DefAdjustmentRecord> LoadAll()
        {
            return EntityCollection<DefAdjustmentRecord>.LoadAll();
        }

        /// <summary>Every adjustment type as an IAdjustmentType (a '+' before the description marks a charge type).</summary>
        public static System.Collections.Generic.List<Rallato.Common.Finance.IAdjustmentType> LoadAllAdjustments()
        {
            return LoadAll().ConvertAll(AdjustmentTypeConverter.Convert);
        }

        public override bool Insert(IConnection con = null) => DefSaver.Insert(EDefTypes.Adjustment, Description, ref _defId, con);
    }
}
