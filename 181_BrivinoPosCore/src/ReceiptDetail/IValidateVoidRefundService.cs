/*
 * Declares a check on a receipt, a transaction type and a decimal amount that returns a
 * ValidateVoidRefundResponse rather than a bool.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ReceiptDetail
{
   public interface IValidateVoidRefundService
   {
       ValidateVoidRefundResponse IsValid(
            CreditCardReceipt creditCardReceipt, 
            CreditCardTransactionType type, 
            decimal amount);
   }
}
