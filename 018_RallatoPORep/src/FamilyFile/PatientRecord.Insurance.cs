using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// The patient's insureds at the primary and secondary position, employer and middle initial, as
    /// the insurance plan migration reads them.
    /// </summary>
    public partial class PatientRecord
    {
        private int _primInsuredId, _secInsuredId;

        [ColumnMapping("PrimInsuredId")]
        public int PrimInsuredId { get => _primInsuredId; set { if (_primInsuredId != value) { Dirty = true; _primInsuredId = value; } } }

        [ColumnMapping("SecInsuredId")]
        public int SecInsuredId { get => _secInsuredId; set { if (_secInsuredId != value) { Dirty = true; _secInsuredId = value; } } }

        [ColumnMapping("EmpId")]
        public int EmployerId { get; set; }

        [ColumnMapping("MI")]
        public string MiddleName { get; set; }
    }
}
