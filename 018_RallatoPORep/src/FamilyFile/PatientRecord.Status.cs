using Rallato.Common.Patient;
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    public partial class PatientRecord
    {
        private EPatientStatus _status;

        [ColumnMapping("Status")]
        public EPatientStatus Status
        {
            get => _status;
            set
            {
                if (_status != value)
                {
                    Dirty = true;
                    _status = value;
                }
            }
        }
    }
}
