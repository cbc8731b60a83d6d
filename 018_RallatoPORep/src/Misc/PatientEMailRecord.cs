/*
 * Exposes the EmailAddr column of the Patient table for a single patient. PatientId carries
 * AutoNumber rather than KeyColumn, and its setter still raises KeyValueChanged alongside Dirty.
 * EMailAddress raises only Dirty, and only on a change.
 */
using Rallato.Common;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    [TableMapping("Patient")]
    public class PatientEMailRecord : Persistent
    {
        private int _patientId;
        private string _eMailAddress;

        public PatientEMailRecord()
        {
        }

        public PatientEMailRecord(int patientId)
        {
            Load<PatientEMailRecord>(patientId);
        }

        [ColumnMapping("PatId")]
        [AutoNumber]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [ColumnMapping("EmailAddr")]
        public string EMailAddress
        {
            get { return _eMailAddress; }
            set
            {
                // String inequality compares by value, so assigning an equal address leaves Dirty
                // unset.
                if (_eMailAddress != value)
                {
                    Dirty = true;
                    _eMailAddress = value;
                }
            }
        }
    }
}
