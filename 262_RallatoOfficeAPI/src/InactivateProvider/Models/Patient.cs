/*
 * Wraps a patient record, exposing identity, guarantor and provider fields. Only the primary and
 * secondary provider ids are writable. Birth date and SSN are returned as formatted strings rather
 * than raw record values.
 */
using Rallato.Persist;
using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;
using Rallato.Common;
using Rallato.Common.Patient;

namespace Rallato.Office.API.InactivateProvider.Models
{
    public class Patient: PersistentWrapperBase<PatientRecord>
    {
        public Patient() : this(new PatientRecord())
        {}

        public Patient(PatientRecord record)
        {
            Record = record;
        }

        [KeyColumn]
        public virtual int Id => Record.PatientId;

        /// <summary>
        /// True when the patient's own id equals the guarantor id, meaning the patient is their own
        /// guarantor.
        /// </summary>
        public virtual bool IsGuarantor => Id == GuarantorId;

        public virtual int GuarantorId => Record.GuarantorId;

        public virtual string PrimaryProviderId
        {
            get => Record.PrimProviderId;
            set => Record.PrimProviderId = value;
        }

        public virtual string SecondaryProviderId
        {
            get => Record.SecProviderId;
            set => Record.SecProviderId = value;
        }

        public virtual string FirstName => Record.FirstName;
        public virtual string LastName => Record.LastName;

        public virtual string MiddleName => Record.MiddleName;

        /// <summary>
        /// The format string comes from RegionSpecificStringGetter, so the output depends on the
        /// region setting.
        /// </summary>
        public virtual string BirthDate => Record.BirthDate.ToString(RegionSpecificStringGetter.GetDateFormat());

        public virtual string SSN => Record.SSN.FormatSSN();

        public virtual string Chart => Record.ChartNum;

        public override string ToString()
        {
            // With an empty middle name this yields "Last, First " with a trailing space.
            return $"{LastName}, {FirstName} {MiddleName}";
        }
   }
}
