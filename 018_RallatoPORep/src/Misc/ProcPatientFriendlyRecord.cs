/*
 * Maps a second, narrower view of the ProcCode table that carries only the procedure id, its
 * category and the layman description column. The id setter raises KeyValueChanged along with
 * Dirty, and the other setters raise Dirty only when the value actually changes.
 */
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    [TableMapping("ProcCode")]
    public class ProcPatientFriendlyRecord : Persistent
    {
        private int _codeId;
        private short _category;
        private string _laymanDescription = null;

        public ProcPatientFriendlyRecord()
        {
        }

        /// <summary>
        /// Loads the record for codeId through the base class's Load, which fills the three mapped
        /// properties.
        /// </summary>
        public ProcPatientFriendlyRecord(int codeId)
        {
            this.Load<ProcPatientFriendlyRecord>(codeId);
        }

        [ColumnMapping("ProcCodeId"), AutoNumber]
        public int CodeId
        {
            get
            {
                return _codeId;
            }
            set
            {
                if (_codeId != value)
                {
                    base.KeyValueChanged = true;
                    base.Dirty = true;
                    _codeId = value;
                }
            }
        }

        [ColumnMapping("Category")]
        public short Category
        {
            get
            {
                return _category;
            }
            set
            {
                if (_category != value)
                {
                    base.Dirty = true;
                    _category = value;
                }
            }
        }

        [ColumnMapping("LaymanDescript")]
        public string LaymanDescription
        {
            get
            {
                return _laymanDescription;
            }
            set
            {
                if (_laymanDescription != value)
                {
                    base.Dirty = true;
                    _laymanDescription = value;
                }
            }
        }
    }
}
