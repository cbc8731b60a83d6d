/*
 * Wraps a PatientRecord as a patient. It carries ids linking the patient to a guarantor, an
 * employer and insured parties, along with name and status fields and a display name for
 * IDisplayPatient. Properties read and write the record directly, and Id and GuarantorId are
 * read-only here.
 */
using Rallato.Common.Patient;
using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;
using Pelnero.Family.Views;

namespace Pelnero.Family.Models
{
    public class Patient : PersistentWrapperBase<PatientRecord>, IDisplayPatient
    {
        #region Constructors

        public Patient(PatientRecord record)
        {
            Record = record;
        }

        #endregion

        public string DisplayName
        {
            get
            {
                // DisplayName is "LastName, FirstName" followed by a space and, for a guarantor, a
                // "*". A non-guarantor keeps the trailing space, e.g. "Lee, Ana ".
                string guarString = IsGuarantor ? "*" : string.Empty;
                return GetFullName() + " " + guarString;
            }
        }

        #region Properties

        /// <summary>
        /// A patient is its own guarantor when both ids match, e.g. Id 42 with GuarantorId 42.
        /// </summary>
        public bool IsGuarantor => Id == GuarantorId;

        public int Id => Record.PatientId;

        public int GuarantorId => Record.GuarantorId;

        public int EmployerId
        {
            get { return Record.EmployerId; }
            set { Record.EmployerId = value; }
        }

        public int PrimaryInsuredId
        {
            get { return Record.PrimInsuredId; }
            set { Record.PrimInsuredId = value; }
        }

        public int SecondaryInsuredId
        {
            get { return Record.SecInsuredId; }
            set { Record.SecInsuredId = value; }
        }

        public int PrimaryMedicalInsuredId
        {
            get { return Record.PrimMedInsuredId; }
            set { Record.PrimMedInsuredId = value; }
        }

        public int SecondaryMedicalInsuredId
        {
            get { return Record.SecMedInsuredId; }
            set { Record.SecMedInsuredId = value; }
        }

        public bool IsInsuranceSubscriber
        {
            // Maps to the record's IsInsSubcriber field, spelled as it stands there.
            get { return Record.IsInsSubcriber; }
            set { Record.IsInsSubcriber = value; }
        }

        public string FirstName
        {
            get { return Record.FirstName; }
            set { Record.FirstName = value; }
        }

        public string LastName
        {
            get { return Record.LastName; }
            set { Record.LastName = value; }
        }

        public EPatientStatus Status
        {
            get { return Record.Status; }
            set { Record.Status = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Joins the raw fields, and a null in string interpolation becomes empty text, so a null
        /// or empty first name gives "Lee, ".
        /// </summary>
        public string GetFullName() => $"{LastName}, {FirstName}";
        #endregion
    }
}
