/*
 * Looks up the payment agreement for a guarantor and returns it wrapped in a
 * PaymentAgreementRecord.
 */
using Rallato.Persist.Common;
using Rallato.PORep;

namespace FamilyEdit.Data
{
    public class PaymentAgreementDao : IPaymentAgreementDao
    {
        public IPaymentAgreementRecord LoadPaymentAgreementRecord(int guarId, IConnection con)
        {
            var payAgreeRecord = PmtAgreeRecord.GetPmtAgreementForGuar(guarId, con);
            // HasAgreement on the wrapper still answers false if the lookup returned no record.
            var pmtAgreementRecord = new PaymentAgreementRecord();
            pmtAgreementRecord.SetPaymentAgreement(payAgreeRecord);
            return pmtAgreementRecord;
        }
    }
}
