/*
 * Result of posting: a success flag and the written record's id.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment
{
    public class PaymentResponse
    {
        public bool Status;
        public int PaymentRecordId;
    }
}
