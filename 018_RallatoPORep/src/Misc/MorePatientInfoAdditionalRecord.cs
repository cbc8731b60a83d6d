/*
 * Reads and writes one email column of the WebPatient table, keyed by patient id and exposed as
 * EMail2. The int constructor loads by that key. Both setters flag Dirty only on a real change,
 * and changing PatId also flags KeyValueChanged.
 */
using Rallato.Common;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// Interim to add 2nd Email fields.
    /// </summary>
    [TableMapping("WebPatient")]
    public class MorePatientInfoAdditionalRecord : Persistent
    {
        private int _patId;
        private string _eMail2;

        public MorePatientInfoAdditionalRecord()
        {
        }

        public MorePatientInfoAdditionalRecord(int patId)
        {
            Load<MorePatientInfoAdditionalRecord>(patId);
        }

        [ColumnMapping("PatId")]
        [KeyColumn]
        public int PatId
        {
            get { return _patId; }
            set
            {
                if (_patId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _patId = value;
                }
            }
        }

        /// <summary>
        /// The property name EMail2 differs from the column it maps, EmailAddr, so a search by
        /// column name has to go through this attribute.
        /// </summary>
        [ColumnMapping("EmailAddr")]
        public string EMail2
        {
            get { return _eMail2; }
            set
            {
                if (_eMail2 != value)
                {
                    Dirty = true;
                    _eMail2 = value;
                }
            }
        }
    }
}
