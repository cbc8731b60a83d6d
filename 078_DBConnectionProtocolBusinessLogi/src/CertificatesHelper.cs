/*
 * Reads a certificate file and returns its expiry date, reporting failure through the return value
 * instead of an exception.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using DBConnectionProtocol.Interfaces;

namespace DBConnectionProtocol.BusinessLogic
{
    public class CertificatesHelper : ICertificatesHelper
    {
        public bool GetExpirationDate(string certificatePath, out DateTime daysTillExpiration)
        {
            bool result = true;
            // Out value left in place when loading or parsing fails.
            daysTillExpiration = DateTime.Now;

            try
            {
                X509Certificate x509 = X509Certificate.CreateFromCertFile(certificatePath);

                string expDateString = x509.GetExpirationDateString();

                // GetExpirationDateString formats the expiry as local time in the current culture,
                // so DateTime.Parse under the same culture reads it back as a local time.
                daysTillExpiration = DateTime.Parse(expDateString);
            }
            catch
            {
                result = false;
            }


            return result;
        }
    }
}
