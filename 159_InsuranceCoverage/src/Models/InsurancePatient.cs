/*
 * Holds one patient's coverage as a primary slot and a secondary slot. Position selects which slot
 * the patient-level members read and write. PatientBenefitBeginDate and the pair of checked-flag
 * methods route to the primary or secondary field, so Position must be set before they are used.
 */
using System;
using Rallato.Common.Insurance;

namespace InsuranceCoverage.Models
{
    public class InsurancePatient
    {
        public EInsurancePosition Position { get; set; }

        public int PatientId { get; set; }
        public int PrimaryCarrierId { get; set; }
        public int SecondaryCarrierId { get; set; }

        public int PrimaryInsuredId { get; set; }
        public int SecondaryInsuredId { get; set; }
        public string PatientName { get; set; }

        public DateTime? PrimaryBenefitBeginDate { get; set; }
        public DateTime? SecondaryBenefitBeginDate { get; set; }

        public DateTime? PatientBenefitBeginDate
        {
            get 
            {
                // The default position returns null, Primary reads the primary date, and any other
                // position reads the secondary date.
                return Position == default(EInsurancePosition) ? (DateTime?)null :
                        (Position == EInsurancePosition.Primary ? PrimaryBenefitBeginDate : SecondaryBenefitBeginDate);
            }

            set
            {
                // Only Primary and Secondary store the value; any other position, including the
                // default, drops it.
                if (Position == EInsurancePosition.Primary)
                    PrimaryBenefitBeginDate = value;
                else if (Position == EInsurancePosition.Secondary)
                    SecondaryBenefitBeginDate = value;
            }
        }

        public int GuarId { get; set; }
        /// <summary>
        /// A PatientId of 0 counts as no patient.
        /// </summary>
        public bool HasValidPatient { get { return PatientId != 0; } }
        public bool PrimaryBenefitBeginDateIsChecked { get; set; }
        public bool SecondaryBenefitsBeginDateIsChecked { get; set; }
        public DateTime PrimaryBenefitDate_OrigTimestamp { get; internal set; }
        public DateTime SecondaryBenefitDate_OrigTimestamp { get; internal set; }

        public int EmployerId { get; set; }
        public int SigValue { get; set; }

        public bool GetPatientBenefitBeginDateIsChecked()
        {
            // Returns false for any position other than Primary or Secondary.
            if (Position == EInsurancePosition.Primary) return PrimaryBenefitBeginDateIsChecked;
            return Position == EInsurancePosition.Secondary && SecondaryBenefitsBeginDateIsChecked;
        }
        /// <summary>
        /// Like the date setter, this ignores positions other than Primary and Secondary.
        /// </summary>
        public void SetPatientBenefitBeginDateIsChecked(bool value)
        {
            if (Position == EInsurancePosition.Primary)
            {
                PrimaryBenefitBeginDateIsChecked = value;
            }
            else if (Position == EInsurancePosition.Secondary)
            {
                SecondaryBenefitsBeginDateIsChecked = value;
            }
        }
        public int SecondaryEmployerId { get; set; }
        public string SecondarySubscriberIdNumber { get; set; }
        public int SecondaryInsuredPartyId { get; set; }
        public bool SecondaryReleaseOfInformation { get; set; }
        public bool SecondaryAssignmentOfBenefits { get; set; }
    }
}
