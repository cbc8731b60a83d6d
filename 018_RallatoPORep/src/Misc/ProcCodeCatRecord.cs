/*
 * Maps FullDef rows whose DefType is pinned to EDefTypes.ProcCodeCat, tracking changes to the byte
 * key and the description. Insert hands the description to DefSaver so the stored procedure
 * assigns the id, and CompareTo orders records by DefId.
 */
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;
using System;

namespace Rallato.PORep.Misc
{
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.ProcCodeCat)]
    public class ProcCodeCatRecord : Persistent, IComparable<ProcCodeCatRecord>
    {
        private byte _defid;
        private string _description;
        public ProcCodeCatRecord() { }
        public ProcCodeCatRecord(byte defId){ Load<ProcCodeCatRecord>(defId); }

        [ColumnMapping("defid")]
        [KeyColumn]
        public byte DefId
        {
            get { return _defid; }
            set
            {
                if (_defid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _defid = value;
                }
            }
        }

        [ColumnMapping("descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        public override bool Insert(IConnection con = null)
        {
            // The _defid field is passed by ref, so it is zeroed at once and then set to the
            // returned id, whatever DefId held before; the setter is bypassed.
            return DefSaver.Insert(EDefTypes.ProcCodeCat, Description, ref _defid, con);
        }

        public int CompareTo(ProcCodeCatRecord other)
        {
            // For DefId 9 against 2 the result is 7, placing 9 after 2; other must not be null.
            return this.DefId - other.DefId;
        }
    }
}
