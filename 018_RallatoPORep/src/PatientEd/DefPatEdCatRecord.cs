/*
 * Maps rows of the FullDef table whose DefType column is pinned by the attribute to the patient
 * education category type, and orders them by description. Inserts are routed through DefSaver
 * instead of the base insert.
 */
using System;
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep.Misc;

namespace Rallato.PORep.PatientEd
{
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.PatEdCat)]
    public class DefPatEdCatRecord : Persistent, IComparable<DefPatEdCatRecord>
    {
        private byte _defId;
        private string _description;

        public DefPatEdCatRecord() { }

        public DefPatEdCatRecord(short defId) => Load<DefPatEdCatRecord>(defId);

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

        /// <summary>
        /// The id is passed by ref, so the call can write _defId directly without going through the
        /// DefId setter or raising Dirty.
        /// </summary>
        public override bool Insert(IConnection con = null) => DefSaver.Insert(EDefTypes.PatEdCat, Description, ref _defId, con);

        /// <summary>
        /// Ordinal comparison sorts by character code, so uppercase names come before lowercase
        /// ones: Zebra sorts ahead of apple.
        /// </summary>
        public int CompareTo(DefPatEdCatRecord other) => string.CompareOrdinal(Description, other.Description);
    }
}
