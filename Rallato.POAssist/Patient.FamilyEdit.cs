using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc;

namespace Rallato.POAssist
{
    /// <summary>
    /// The patient's address, insureds and guarantor/billing-statement notes, as 242's family edit
    /// reads them before moving the patient to another family.
    /// </summary>
    public partial class Patient
    {
        private PatientRecord _familyRecord;

        private PatientRecord FamilyRecord => _familyRecord ?? (_familyRecord = GetPersistent());

        public int AddressId => FamilyRecord.AddressId;

        public bool IsInsSubcriber => FamilyRecord.IsInsSubcriber;

        public int PrimInsuredId => FamilyRecord.PrimInsuredId;

        public int SecInsuredId => FamilyRecord.SecInsuredId;

        public int PrimMedInsuredId => FamilyRecord.PrimMedInsuredId;

        public int SecMedInsuredId => FamilyRecord.SecMedInsuredId;

        /// <summary>Whether the patient's guarantor has a guarantor note (admin.fullnotes type 16).</summary>
        public bool HasGuarantorNote => FamilyRecord.GuarantorNote.Trim().Length > 0;

        /// <summary>Whether the patient's guarantor has a billing statement note, keyed by the guarantor id.</summary>
        public bool HasBillingStatementNote => !string.IsNullOrEmpty(new BillingStatementNoteRec(FamilyRecord.GuarantorId).Notetext?.Trim());
    }
}
