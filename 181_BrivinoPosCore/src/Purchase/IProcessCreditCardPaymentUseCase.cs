/*
 * Declares one call that takes a TransactionRequest with its PatientData and returns a
 * TransactionResultType.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Purchase
{
    public interface IProcessCreditCardPaymentUseCase
    {
        TransactionResultType Execute(TransactionRequest transactionRequest, PatientData patientData);
    }
}
