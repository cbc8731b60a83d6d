/*
 * Short card transaction kind; Unknown is zero, then payment through saved-card payment.
 */
namespace Rallato.Common.CreditCard
{
    public enum CreditCardTransactionType : short
    {
        Unknown = 0,
        Payment,
        Refund,
        Void,
        PreAuthorization,
        SavedCardPayment
    }
}
