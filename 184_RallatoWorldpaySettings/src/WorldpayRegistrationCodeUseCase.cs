/*
 * Derives a registration code from the Worldpay account id, token and acceptor id, and checks
 * codes against it. The three strings are joined in that order, hashed with MD5 over UTF-8, and
 * written as lowercase hex, which gives a 32-character code. Blank input or any exception yields
 * "0". Verification recomputes the code and compares the two ignoring case.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Rallato.WorldpaySettings
{
    public class WorldpayRegistrationCodeUseCase
    {
        private readonly ILog log = Logging.MakeLogger(typeof(WorldpayRegistrationCodeUseCase));

        public string GetRegistrationCode(string worldpayAccountId, string worldpayAccountToken, string worldpayAcceptorId)
        {
            try
            {
                // Null arguments join as empty strings, and there is no separator. So
                // ("ab","c","") and ("a","bc","") give the same code, and three nulls give "" and
                // therefore "0".
                var source = worldpayAccountId + worldpayAccountToken + worldpayAcceptorId;
                if (AccountValuesAreEmpty(source))
                {
                    return "0";
                }

                using (var md5Hash = MD5.Create())
                {
                    return GetMd5Hash(md5Hash, source);
                }
            }
            catch (Exception e)
            {
                log.Error("Error retrieving MD5 hash", e);
                return "0";
            }
        }

        private static bool AccountValuesAreEmpty(string source)
        {
            return string.IsNullOrWhiteSpace(source);
        }

        public bool IsRegistrationCodeVerified(string registrationCode, string worldpayAccountId, string worldpayAccountToken, string worldpayAcceptorId)
        {
            var response = GetRegistrationCode(worldpayAccountId, worldpayAccountToken, worldpayAcceptorId);
            // The comparison ignores case, so an uppercase hex code entered by a user matches the
            // lowercase one computed here.
            return string.Compare(registrationCode, response, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        private static string GetMd5Hash(MD5 md5Hash, string input)
        {
            var data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            var sBuilder = new StringBuilder();
            foreach (var t in data)
            {
                // "x2" writes each byte as two lowercase hex digits; for example, byte 10 becomes
                // "0a". MD5's 16 bytes therefore give 32 characters.
                sBuilder.Append(t.ToString("x2"));
            }
            return sBuilder.ToString();
        }
    }
}
