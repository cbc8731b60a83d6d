using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    public partial class PatientRecord
    {
        private int _medAlertMask1;
        private int _medAlertMask2;

        /// <summary>The patient's legacy medical alerts 1-32 (one bit a DefMedAlertRecord).</summary>
        [ColumnMapping("MedAlertMask1")]
        public int MedAlertMask1
        {
            get { return _medAlertMask1; }
            set { if (_medAlertMask1 != value) { Dirty = true; _medAlertMask1 = value; } }
        }

        /// <summary>The patient's legacy medical alerts 33-64.</summary>
        [ColumnMapping("MedAlertMask2")]
        public int MedAlertMask2
        {
            get { return _medAlertMask2; }
            set { if (_medAlertMask2 != value) { Dirty = true; _medAlertMask2 = value; } }
        }
    }
}
