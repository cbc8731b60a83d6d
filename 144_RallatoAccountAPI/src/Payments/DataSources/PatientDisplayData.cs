/*
 * Holds one row of the patient list in the payment split selector: an ID, the chart-style full
 * name, a display name that may carry status marks, guarantor and archived flags, and the
 * patient's primary provider. Real patients come from FromPatient, which copies an
 * ITransactionPatient and derives the archived flag from its status. The two factory methods make
 * fixed pseudo-rows, which the presenter tells apart by reference rather than by ID.
 */
using Rallato.POAssist.Account;
using Rallato.Common.Patient;

namespace Rallato.AccountAPI.Payments.DataSources
{
    public class PatientDisplayData : IPatientDisplayData
    {  
        #region Constructors
        /// <summary>
        /// Used only by FromPatient, whose object initializer may set the private setters because
        /// it runs inside this class.
        /// </summary>
        private PatientDisplayData() { }

        /// <summary>
        /// Pseudo-rows go through here, so their display name equals their full name, and
        /// GuarantorId and PrimaryProviderId keep their defaults of 0 and null.
        /// </summary>
        private PatientDisplayData(int id, string fullName, bool isGuarantor, bool isArchived) : 
            this(id, fullName, isGuarantor, isArchived, fullName) { }
       
        public PatientDisplayData(int id, string fullName, bool isGuarantor, bool isArchived, string displayName)
        {
            ID = id;
            FullName = fullName;
            DisplayName = displayName;
            IsGuarantor = isGuarantor;
            IsArchived = isArchived;
        }
        #endregion Constructors

        #region IPatientDisplayData 
        public int ID { get; set; }

        public int GuarantorId { get; set; }

        public string DisplayName { get; private set; }

        public bool IsGuarantor { get; private set; }    

        public bool IsArchived { get; private set; }

        public string FullName { get; private set; }

        public string PrimaryProviderId { get; private set; }

        #endregion

        #region Static Methods
        public static PatientDisplayData FromPatient(ITransactionPatient patient)
        {
            return new PatientDisplayData()
            {
                ID = patient.PatientId,
                GuarantorId = patient.GuarantorId,
                FullName = patient.Name_LFMP_Chart,
                DisplayName = patient.Name_LFMP_Chart_WithStatusMarks,
                IsGuarantor = patient.IsGuarantor,
                IsArchived = patient.Status == EPatientStatus.Archived,
                PrimaryProviderId = patient.PrimaryProviderId
            };
        }
       
        public static PatientDisplayData CreateSplitByFamilyMembersItem()
        {
            // Both pseudo-rows share ID 0, so matching by ID cannot tell them apart; callers must
            // keep the created instance and compare against it.
            return new PatientDisplayData(0, "Split By Family Members", false, false);
        }

        public static PatientDisplayData CreateFamilyAccountItem()
        {
            return new PatientDisplayData(0, "Family Account", false, false);
        }
        #endregion Static Methods
    }
}
