using Rallato.RequestToPay.Entities;
using Rallato.Shared.Nondb;
using System.IO;

namespace Rallato.RequestToPay
{
    /// <summary>
    /// Reads the account flags from TextToPay.txt beside the executable; the guarantor id is not
    /// used.
    /// </summary>
    public class RequestToPayService : IRequestToPayService
    {
        public RequestToPaySettings GetAccountSettings(int i)
        {
            var filePath = Path.Combine(RegFuncs.GetPelneroExePath(), "TextToPay.txt");

            if (File.Exists(filePath) )
            {
                // Matching ignores case and structure: any text with "enabled" and "true" anywhere
                // counts as enabled.
                var data = File.ReadAllText(filePath).ToLower();

                return new RequestToPaySettings
                {
                    TextToPayEnabled = data.Contains("enabled") && data.Contains("true"),
                    TextToPayEnrolled = data.Contains("enrolled") && data.Contains("true")
                };
            }
            // With no file, both flags keep their defaults, so text-to-pay reads as not set up.
            return new RequestToPaySettings();
        }
    }

    /// <summary>
    /// Get whether customer has enrolled in TTP account and whether it is enabled
    /// </summary>
    public interface IRequestToPayService
    {
        RequestToPaySettings GetAccountSettings(int i);
    }
}
