/*
 * Declares building a ViewReceiptResult from a CreditCardTransactionType and an IDataId.
 */
using Brivino.Pos.Entities;
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.ReceiptDetail
{
    public interface IReceiptDetailController
    {
        ViewReceiptResult Execute(CreditCardTransactionType creditCardTransactionType, IDataId dataId);
    }
}
