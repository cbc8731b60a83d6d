/*
 * Wraps a patient record. Names and status pass through to the record, the ids and primary
 * provider are read-only, and the billing type is held apart from the record.
 */
namespace ProviderCreditBalancesManager.Models {

    using Rallato.Common.Patient;
    using Rallato.POAssist.Repository;
    using Rallato.PORep.FamilyFile;

    public class Patient : PersistentWrapperBase<PatientRecord> {

        public Patient(PatientRecord record)
        {
            Record = record;
        }

        /// <summary>
        /// Held only on this object: it starts at 0 and is neither read from nor written to the
        /// record.
        /// </summary>
        public byte BillingType {get; set;}

        /// <summary>
        /// Read-only, because the guarantor and patient ids come straight from the record.
        /// </summary>
        public int GuarantorId => Record.GuarantorId;

        public int Id => Record.PatientId;

        public string FirstName
        {
            get => Record.FirstName;
            set => Record.FirstName = value;
        }

        public string LastName
        {
            get => Record.LastName;
            set => Record.LastName = value;
        }

        public EPatientStatus Status {
            get => Record.Status;
            set => Record.Status = value;
        }

        public string PrimaryProviderId => Record.PrimProviderId;
    }
}
