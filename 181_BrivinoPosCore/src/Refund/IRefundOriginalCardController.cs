/*
 * Declares two Execute overloads for refunding a CreditCardReceipt and its payments under an
 * adjustment type id.
 */
using System.Collections.Generic;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Refund
{
    public interface IRefundOriginalCardController
    {
        ProcessRefundResult Execute(CreditCardReceipt creditCardReceipt, List<Payment> payments, int adjustmentTypeId);

        /// <summary>
        /// This overload differs from the first only by its leading decimal amount argument.
        /// </summary>
        ProcessRefundResult Execute(
            decimal amount,
            CreditCardReceipt creditCardReceipt,
            List<Payment> payments, 
            int adjustmentTypeId
            );
    }
}
