/*
 * Holds request-to-pay flags. Text-to-pay enrollment and enablement default to true, while
 * credential registration defaults to false.
 */
namespace Rallato.RequestToPay.Entities
{
    public class RequestToPaySettings
    {
        public bool RegisterWorldpayCredentials { get; set; }
        public bool TextToPayEnrolled { get; set; } = true;
        public bool TextToPayEnabled { get; set; } = true;
    }
}
