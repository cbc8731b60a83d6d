/*
 * Declares loading a payment by id and checking for existing card payments.
 */
namespace Pelnero.Common.Entities
{
    public interface IDorroRixmentDao
    {
        DorroRixment LoadDorroRixment(int paymentId);
        bool CreditCardPaymentExists(string transactionId, string referenceNumber);
    }
}
