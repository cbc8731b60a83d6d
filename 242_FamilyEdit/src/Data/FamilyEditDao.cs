/*
 * Groups the warning, patient info and payment agreement record data-access objects, which are set
 * once by the constructor and read-only after that; DaoRepository passes in its own instances.
 */
using Pelnero.FamilyEdit.Data;

namespace FamilyEdit.Data
{
    public class FamilyEditDao : IFamilyEditDao
    {
        public IFamilyEditWarningDao FamilyEditWarningDao { get; }
        public IPatientInfoDao PatientInfoDao { get; }        
        public IPaymentAgreementRecord PaymentAgreementRecord { get; }

        public FamilyEditDao(IFamilyEditWarningDao familyEditWarningDao, IPatientInfoDao patientInfoDao, IPaymentAgreementRecord paymentAgreementRecord) 
        {
            FamilyEditWarningDao = familyEditWarningDao;
            PatientInfoDao = patientInfoDao;
            PaymentAgreementRecord = paymentAgreementRecord;
        }
    }
}
