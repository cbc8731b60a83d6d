using Rallato.Common;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// A legacy medical alert definition: a FullDef row whose DefType is MedAlert. A patient's alerts
    /// are the bits of PatientRecord.MedAlertMask1/2 (bit n of the first mask is definition n + 1, of
    /// the second n + 33).
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.MedAlert)]
    public class DefMedAlertRecord : Persistent
    {
        private byte _defid;
        private string _description;

        public DefMedAlertRecord() { }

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
    }
}
