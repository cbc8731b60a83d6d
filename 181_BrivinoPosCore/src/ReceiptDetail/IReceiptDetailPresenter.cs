/*
 * Declares presenting receipt details. The caller supplies the transaction type, the receipt, its
 * linked payments and the adjustment types, and receives a ViewReceiptResult.
 */
using Brivino.Pos.Core;
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.ReceiptDetail
{
    public interface IReceiptDetailPresenter
    {
        ViewReceiptResult ShowReceiptDetail(
            CreditCardTransactionType creditCardTransactionType,
            CreditCardReceipt creditCardReceipt,
            List<Payment> linkedPayments,
            List<IAdjustmentType> adjustmentTypes
        );
    }
}
