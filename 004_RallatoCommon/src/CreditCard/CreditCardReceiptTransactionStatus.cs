/*
 * Short receipt state: None (zero), Voided or Refunded.
 */
namespace Rallato.Common.CreditCard
{
    public enum CreditCardReceiptTransactionStatus : short
    {
        None,
        Voided,
        Refunded
    }
}
