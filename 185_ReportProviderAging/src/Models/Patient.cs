/*
 * Report-side patient model built from the common patient. It copies the fields, flags archived
 * status, hides the phone when privacy flags forbid calls and takes the guarantor note text.
 * ToString formats the name with the pattern "L, F M", and ToString(true) adds the archive and
 * guarantor markers used for display.
 */
using System;
using Report.Common.ReportBase.Formatters;
using Rallato.Common.Helpers;
using Rallato.Common.Patient;

namespace Report.ProviderAging.Models
{
    public class Patient
    {
        public Patient()
        {
        }

        public Patient(Common.Models.Patient patient)
        {
            if (patient == null)
            {
                // A null source is rejected before any field is copied.
                throw new ArgumentNullException("patient");
            }
            CloneHelper.ShallowClone(patient, this);
            IsArchived = patient.Status == EPatientStatus.Archived;
            // Bit test: the number is hidden whenever NoPhoneCalls is set, even if other privacy
            // bits are set too.
            PhoneNumber = (patient.Privacy & EPrivacyFlag.NoPhoneCalls) == EPrivacyFlag.NoPhoneCalls
                               ? "[PRIVATE]"
                               : PatientEnumExtensionHelper.FormatPhone(patient.Phone);
            // The null-conditional keeps Note null when the patient has no guarantor note.
            Note = patient.GuarantorNote?.Note;
        }

        public int Id { get; set; }
        public int GuarantorId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public bool IsArchived { get; set; }
        public string ChartNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string Note { get; set; }

        public override string ToString()
        {
            return new NameStringFormatter("L, F M").Format(FirstName, LastName, MiddleName);
        }

        /// <summary>
        /// Represents ToString() with Guarantor and Arch "markers"
        /// </summary>
        public string ToString(bool isFormatted)
        {
            var fullName = ToString();
            if (!isFormatted)
            {
                return fullName;
            }
            // Guarantor means Id equals GuarantorId. Example: an archived guarantor gets "<A>*"
            // before the name, and an archived dependent gets only "<A>".
            return (IsArchived ? "<A>" : string.Empty) + (Id == GuarantorId ? "*" : string.Empty) + fullName;
        }
    }
}
