/*
 * Maps one row of the lcmship table, holding a name, pickup and dropoff times kept as strings, a
 * type byte and a flags byte. Each setter returns early when the value is unchanged and otherwise
 * sets Dirty before storing, so only real changes mark the record for saving. The key setter also
 * sets KeyValueChanged.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.LabCaseManager
{
    [TableMapping("lcmship")]
    [IgnoreAutoTimestamp()]
    public class LcmShipRecord : Persistent
    {
        private int _lcmshipid;
        private string _name;
        private string _pickuptime;
        private string _dropofftime;
        private byte _lcmshipType;
        private byte _flags;

        public LcmShipRecord()
        {
        }

        [ColumnMapping("LcmShipId")]
        [KeyColumn()]
        public int LcmShipId
        {
            get { return (_lcmshipid); }
            set
            {
                if (_lcmshipid == value)
                    return;

                KeyValueChanged = true;
                Dirty = true;
                _lcmshipid = value;
            }
        }

        [ColumnMapping("Name")]
        public string Name
        {
            get { return (_name); }
            set
            {
                // Strings are compared by value here, so assigning an equal string does not mark
                // the record dirty.
                if (_name == value)
                    return;

                Dirty = true;
                _name = value;
            }
        }

        [ColumnMapping("Pickuptime")]
        public string PickupTime
        {
            get { return (_pickuptime); }
            set
            {
                if (_pickuptime == value)
                    return;

                Dirty = true;
                _pickuptime = value;
            }
        }

        [ColumnMapping("Dropofftime")]
        public string DropoffTime
        {
            get { return (_dropofftime); }
            set
            {
                if (_dropofftime == value)
                    return;

                Dirty = true;
                _dropofftime = value;
            }
        }

        /// <summary>
        /// The type and flags are stored as raw bytes with no range check.
        /// </summary>
        [ColumnMapping("Lcmshiptype")]
        public byte LcmShipType
        {
            get { return (_lcmshipType); }
            set
            {
                if (_lcmshipType == value)
                    return;

                Dirty = true;
                _lcmshipType = value;
            }
        }

        [ColumnMapping("Flags")]
        public byte Flags
        {
            get { return (_flags); }
            set
            {
                if (_flags == value)
                    return;

                Dirty = true;
                _flags = value;
            }
        }
    }
}
