/*
 * Declares the use case that posts one online payment and returns its result.
 */
using Rallato.PaymentImport.Entities;

namespace Rallato.PaymentImport.PostPayment
{
    public interface IPostImportedPaymentsUseCase
    {
        PostOnlinePaymentResult Execute(OnlinePayment payment);
    }
}
