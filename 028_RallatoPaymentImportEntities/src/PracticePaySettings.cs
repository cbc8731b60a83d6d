/*
 * Holds a credentials registration id, which starts as the string "0" rather than null, and a flag
 * for registering Worldpay credentials.
 */
namespace Rallato.PaymentImport.Entities
{
    public class PracticePaySettings
    {
        public string CredentialsRegistrationId { get; set; } = "0";
        public bool RegisterWorldpayCredentials { get; set; }
    }
}
