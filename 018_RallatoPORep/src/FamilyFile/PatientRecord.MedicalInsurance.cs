using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    public partial class PatientRecord
    {
        [ColumnMapping("PrimMedInsuredId")]
        public int PrimMedInsuredId { get; set; }

        [ColumnMapping("SecMedInsuredId")]
        public int SecMedInsuredId { get; set; }

        /// <summary>Whether the patient is the subscriber of an insurance.</summary>
        [ColumnMapping("IsInsSubcriber")]
        public bool IsInsSubcriber { get; set; }
    }
}
