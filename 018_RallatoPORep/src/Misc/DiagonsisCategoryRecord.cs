/*
 * Maps FullDef rows whose DefType is pinned to EDefTypes.Diagnostics, with change-tracking setters
 * for the byte key and the description. Inserting goes through DefSaver, so the stored procedure
 * assigns the id, and records sort by DefId through CompareTo.
 */
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;
using System;

namespace Rallato.PORep.Misc
{
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.Diagnostics)]
    public class DiagonsisCategoryRecord : Persistent, IComparable<DiagonsisCategoryRecord>
    {
        private byte _defid;
        private string _description;
        public DiagonsisCategoryRecord() { }
        public DiagonsisCategoryRecord(byte defid) { Load<DiagonsisCategoryRecord>(defid); }

        [ColumnMapping("DefId")]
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

        [ColumnMapping("Descript")]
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
            // The backing field goes by ref, so the generated id overwrites any DefId set
            // beforehand without passing through the setter, which leaves Dirty and
            // KeyValueChanged as they were.
            return DefSaver.Insert(EDefTypes.Diagnostics, Description, ref _defid, con);
        }

        public int CompareTo(DiagonsisCategoryRecord other)
        {
            // Bytes widen to int, so the difference stays within -255..255; DefId 3 against 7
            // gives -4, ordering 3 first. other must not be null.
            return this.DefId - other.DefId;
        }
    }
}
