using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.PostPayment;

namespace Rallato.PaymentImport.Notification
{
    /// <summary>Posts one queued or incoming payment (PostImportPaymentController).</summary>
    public interface IPendingImportPaymentsController
    {
        PostOnlinePaymentResult Execute(OnlinePayment payment);
    }
}
