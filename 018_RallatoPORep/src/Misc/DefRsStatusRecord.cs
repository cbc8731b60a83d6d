/*
 * Maps FullDef rows whose DefType column is pinned to EDefTypes.RsStatus onto a byte key and a
 * description. Both setters raise Dirty only when the value actually changes, and the key setter
 * also raises KeyValueChanged. LoadAll returns every such record, and DisplayDescription strips
 * the leading marker character for display.
 */
using Rallato.Common;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.RsStatus)]
    public class DefRsStatusRecord : Persistent
    {
        private byte _defid;
        private string _description;
        public DefRsStatusRecord() { }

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
        public static EntityCollection<DefRsStatusRecord> LoadAll()
        {
            return EntityCollection<DefRsStatusRecord>.LoadAll();
        }
        
        /// <summary>
        /// The Description looks like "^Pending dispensing", so this returns "Pending dispensing"
        /// </summary>
        public string DisplayDescription
        {
            // A one-character Description such as "^" yields an empty string, while an empty or
            // null Description throws, so a stored description must hold at least one character.
            get { return Description.Substring(1); }
        }
    }
}
