/*
 * Declares saving a void with the same parameter types as the refund receipt service's Execute:
 * receipt, payments, adjustments, adjustment receipt and patient id.
 */
using System.Collections.Generic;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Void
{
   public interface ISaveVoidCreditCardReceiptService
   {
        void Execute(
            CreditCardReceipt creditCardReceipt, 
            List<Payment> payments, 
            List<Adjustment> adjustments,
            CreditCardReceipt adjustmentReceipt, 
            int creditCardReceiptPatientId);
   }
}
