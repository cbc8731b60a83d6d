using Rallato.Persist.Common;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// The agreement window's (144's ViewCreatePaymentAgreement) use of the agreement: opened from a patient
    /// (the agreement of the patient's guarantor), its terms checked before they are added, the saved card
    /// written on its own.
    /// </summary>
    public partial class PaymentAgreement
    {
        public PaymentAgreement(Patient patient)
            : this(patient.GuarantorId != 0 ? patient.GuarantorId : patient.PatientId)
        {
        }

        public DBOpResult DbUpdate()
        {
            return DbUpdate(null);
        }

        /// <summary>
        /// The terms that an agreement cannot be added without, as "code:message" (the window focuses the
        /// field of the code): 1 balance, 2 payment amount, 3 payment count, 7 first payment date.
        /// Null when the terms hold.
        /// </summary>
        private DBOpResult Validate()
        {
            string error = null;
            if (PABalance <= 0)
                error = "1:Balance cannot be zero.";
            else if (PmtAmount <= 0)
                error = "2:Payment amount cannot be zero.";
            else if (PmtCount <= 0)
                error = "3:Payment count cannot be zero.";
            else if (FirstPmtDate.Date < PADate.Date)
                error = "7:First payment cannot be before agreement date.";
            return error == null ? null : new DBOpResult(EDBResult.ValidationError) { AdditionalInfoText = error };
        }
    }
}
