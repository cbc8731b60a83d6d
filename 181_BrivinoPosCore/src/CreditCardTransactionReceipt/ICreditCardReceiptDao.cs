/*
 * Declares storage of a payment's card receipt: create, read, status update and receipt count.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardTransactionReceipt
{
    public interface ICreditCardReceiptDao
    {
        void Create(CreditCardReceipt receipt, IDataId dataId);

        CreditCardReceipt ReadCreditCardReceipt(IDataId dataId);

        void UpdateStatus(IDataId dataId, CreditCardReceiptTransactionStatus status);

        int NumberOfReceiptsForPayment(IDataId dataId);
    }
}
