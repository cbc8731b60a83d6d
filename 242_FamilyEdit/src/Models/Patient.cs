/*
 * Wraps a PatientRecord for the family-edit code. Ids, insured ids, the subscriber flag, names and
 * status map straight through to the record. It adds two derived values: whether the patient is
 * its own guarantor, and a display name. Setters change only the wrapped record, and nothing here
 * saves it.
 */
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Models
{
    public class Patient : PersistentWrapperBase<PatientRecord>
    {
        /// <summary>
        /// A record is required, because every property reads or writes it; a null record throws on
        /// first use.
        /// </summary>
        public Patient(PatientRecord record)
        {
            Record = record;
        }

        /// <summary>
        /// Appends a space and then an asterisk for a guarantor, or only the space otherwise. With
        /// last name Last and first name First, a guarantor gives "Last, First *" and any other
        /// patient gives "Last, First " with a trailing space.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string isGuarantor = IsGuarantor ? "*" : string.Empty;
                return GetFullName() + " " + isGuarantor;
            }
        }

        /// <summary>
        /// True when PatientId equals GuarantorId, which also holds when both are zero.
        /// </summary>
        public bool IsGuarantor
        {
            get
            {
                return Id == GuarantorId;
            }
        }

        public int Id 
        { 
            get 
            { 
                return Record.PatientId; 
            } 
        }

        public int GuarantorId 
        { 
            get 
            { 
                return Record.GuarantorId; 
            } 
        }

        public int EmployerId 
        {
            get
            {
                return Record.EmployerId;
            }
            set
            {
                Record.EmployerId = value;
            }
        }

        public int PrimaryInsuredId 
        {
            get
            {
                return Record.PrimInsuredId;
            }
            set
            {
                Record.PrimInsuredId = value;
            }
        }

        public int SecondaryInsuredId 
        {
            get
            {
                return Record.SecInsuredId;
            }
            set
            {
                Record.SecInsuredId = value;
            }
        }

        public int PrimaryMedicalInsuredId
        {
            get
            {
                return Record.PrimMedInsuredId;
            }
            set
            {
                Record.PrimMedInsuredId = value;
            }
        }

        public int SecondaryMedicalInsuredId 
        {
            get
            {
                return Record.SecMedInsuredId;
            }
            set
            {
                Record.SecMedInsuredId = value;
            }
        }

        public bool IsInsuranceSubscriber 
        {
            get
            {
                return Record.IsInsSubcriber;
            }
            set
            {
                Record.IsInsSubcriber = value;
            }
        }

        public string FirstName 
        {
            get
            {
                return Record.FirstName;
            }
            set
            {
                Record.FirstName = value;
            }
        }

        public string LastName 
        {
            get
            {
                return Record.LastName;
            }
            set
            {
                Record.LastName = value;
            }
        }

        public EPatientStatus Status
        {
            get
            {
                return Record.Status;
            }
            set
            {
                Record.Status = value;
            }
        }
        /// <summary>
        /// String concatenation turns null parts into empty text, so a null first name gives "Last,
        /// ".
        /// </summary>
        public string GetFullName()
        {
            return LastName + ", " + FirstName;
        }
    }
}
