using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// The patient's insureds at the primary and secondary position, employer and middle initial, as
    /// the insurance plan migration reads them.
    /// </summary>
    public partial class PatientRecord
    {
        [ColumnMapping("PrimInsuredId")]
        public int PrimInsuredId { get; set; }

        [ColumnMapping("SecInsuredId")]
        public int SecInsuredId { get; set; }

        [ColumnMapping("EmpId")]
        public int EmployerId { get; set; }

        [ColumnMapping("MI")]
        public string MiddleName { get; set; }
    }
}
