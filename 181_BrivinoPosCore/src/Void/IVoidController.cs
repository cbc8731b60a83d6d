/*
 * Declares voiding a receipt and its payments under an adjustment type id, returning a
 * ProcessVoidResult.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Void
{
    public interface IVoidController
    {
        ProcessVoidResult Execute(CreditCardReceipt creditCardReceipt, System.Collections.Generic.List<Payment> payments, int adjustmentTypeId);
    }
}
