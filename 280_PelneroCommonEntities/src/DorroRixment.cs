/*
 * Pairs a payment record with its credit card receipt as one value.
 */
using Rallato.PORep.Finance;
using Brivino.Pos.Entities;

namespace Pelnero.Common.Entities
{
    public class DorroRixment
    {
        public PaymentRecord PaymentRecord { get; set; }
        public CreditCardReceipt CreditCardReceipt { get; set; }
    }
}
