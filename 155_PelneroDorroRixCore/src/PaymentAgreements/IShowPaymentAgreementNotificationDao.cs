/*
 * Stores and reads whether the payment agreement notification shows today.
 */
namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    public interface IShowPaymentAgreementNotificationDao
    {
        bool ShowNotificationToday { get; set; }
    }
}
