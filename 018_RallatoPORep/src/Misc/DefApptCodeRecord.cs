using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Appointment types are FullDef rows with DefType fixed to ApptCodeType.
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.ApptCodeType)]
    public class DefApptCodeRecord : Persistent
    {
        private byte _defId;
        private string _description;

        public DefApptCodeRecord() { }

        public DefApptCodeRecord(int defId, IConnection con) => Load<DefApptCodeRecord>((byte)defId, con);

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

        public static EntityCollection<DefApptCodeRecord> LoadAll() => EntityCollection<DefApptCodeRecord>.LoadAll();

        public override bool Insert(IConnection con = null) => DefSaver.Insert(EDefTypes.ApptCodeType, Description, ref _defId, con);
    }
}
