/*
 * Loads a single payment agreement record for a guarantor id.
 */
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
    public interface IPaymentAgreementDao
    {
        IPaymentAgreementRecord LoadPaymentAgreementRecord(int guarId, IConnection con);
    }
}
