using System;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// A row of the shared log table. Subclasses fix LogType with a constant column parameter and
    /// map their own columns.
    /// </summary>
    [TableMapping("LogFileEntry")]
    public class LogFileEntryRecord : Persistent
    {
        private int _logId;
        private string _name;
        private DateTime _createTimestamp;

        [ColumnMapping("LogId"), AutoNumber]
        public int LogId
        {
            get => _logId;
            set
            {
                if (_logId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _logId = value;
                }
            }
        }

        [ColumnMapping("Name")]
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    Dirty = true;
                    _name = value;
                }
            }
        }

        [ColumnMapping("CreateTimestamp")]
        public DateTime CreateTimestamp
        {
            get => _createTimestamp;
            set
            {
                if (_createTimestamp != value)
                {
                    Dirty = true;
                    _createTimestamp = value;
                }
            }
        }
    }
}
