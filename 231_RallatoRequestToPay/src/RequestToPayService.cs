using Rallato.RequestToPay.Entities;
using Rallato.Shared.Nondb;
using System.IO;
using System.Text.RegularExpressions;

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
                // Matching ignores case: a flag counts as set when its name is followed by "true"
                // with only punctuation or spaces between them.
                var data = File.ReadAllText(filePath).ToLower();

                return new RequestToPaySettings
                {
                    TextToPayEnabled = Regex.IsMatch(data, "enabled[^a-z0-9]*true"),
                    TextToPayEnrolled = Regex.IsMatch(data, "enrolled[^a-z0-9]*true")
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
