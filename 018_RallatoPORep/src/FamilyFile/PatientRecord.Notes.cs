namespace Rallato.PORep.FamilyFile
{
    public partial class PatientRecord
    {
        /// <summary>The patient's note (admin.fullnotes type 3, keyed by the patient id); empty when there is none.</summary>
        public string PatientNote => new PatientNoteRecord(PatientId).Text ?? string.Empty;

        /// <summary>The guarantor's note (admin.fullnotes type 16, keyed by the guarantor id); empty when there is none.</summary>
        public string GuarantorNote => new GuarantorNoteRecord(GuarantorId).Text ?? string.Empty;
    }
}
