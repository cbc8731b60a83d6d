/*
 * Declares saving a refund: a receipt with its payments, the adjustments to post, an adjustment
 * receipt and the receipt's patient id.
 */
using System.Collections.Generic;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Refund
{
   public interface ISaveRefundCreditCardReceiptService
   {
        void Execute(
            CreditCardReceipt creditCardReceipt, 
            List<Payment> payments, 
            List<Adjustment> adjustmentsToPost, 
            CreditCardReceipt adjustmentReceipt,
            int creditCardReceiptPatientId);

        /// <summary>
        /// A single-adjustment variant that takes one Adjustment and one receipt, with no payments
        /// and no separate adjustment receipt.
        /// </summary>
        void PostAdjustmentAndReceipt(
            Adjustment adjustment, 
            CreditCardReceipt creditCardReceipt,
            int creditCardReceiptPatientId);
   }
}
