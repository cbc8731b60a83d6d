/*
 * Declares one boolean-returning call that takes a CreditCardReceipt together with a PatientData.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Ledger
{
    public interface IPostCreditCardTransactionUseCase
    {
        bool Execute(CreditCardReceipt creditCardReceipt, PatientData patient);
    }
}
