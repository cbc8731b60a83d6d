using Rallato.Common.Patient;
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    /// The patient's family, head-of-house flag, relations to the insureds and alert flag, as 242's
    /// family edit moves patients between families.
    /// </summary>
    public partial class PatientRecord
    {
        [ColumnMapping("FamId")]
        public int FamilyId { get; set; }

        [ColumnMapping("IsHeadOfHouse")]
        public bool IsHeadOfHouse { get; set; }

        [ColumnMapping("PrimInsRel")]
        public ERelationToPatient PrimInsRelation { get; set; }

        [ColumnMapping("SecInsRel")]
        public ERelationToPatient SecInsRelation { get; set; }

        [ColumnMapping("PrimMedInsRel")]
        public ERelationToPatient PrimMedInsRelation { get; set; }

        [ColumnMapping("SecMedInsRel")]
        public ERelationToPatient SecMedInsRelation { get; set; }

        [ColumnMapping("PatAlert")]
        public EPatientAlert PatientAlert { get; set; }
    }
}
