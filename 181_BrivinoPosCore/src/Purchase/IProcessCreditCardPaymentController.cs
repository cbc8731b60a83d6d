/*
 * Declares one call that maps a TransactionRequest to a TransactionResultType, without any patient
 * data passed in.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Purchase
{
    public interface IProcessCreditCardPaymentController
    {
        TransactionResultType Execute(TransactionRequest transactionRequest);
    }
}
