/*
 * Reports internet access by combining the Windows WinINet connected-state call with an HTTP GET
 * to a fixed public URL through the HttpBase client.
 */
using System.Runtime.InteropServices;
using Pelnero.Common.Entities;
using Rallato.HttpBase;

namespace NetPromoterScore
{
    public class InternetConnectionService : HttpBase, IInternetConnectionService
    {
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int description, int reservedValue);

        public bool DoesUserHaveInternetConnection()
        {
            return IsInternetAvailable() && CheckConnection();
        }

        private bool IsInternetAvailable()
        {
            // The state flags are discarded and the reserved argument must be 0.
            return InternetGetConnectedState(out int _, 0) && CheckConnection();
        }

        private bool CheckConnection()
        {
            try
            {
                const string UrlForConnectionCheck = "http://www.google.com";

                var httpResponseTask = Client.GetAsync(UrlForConnectionCheck);
                // Blocks the caller until the request completes. Any exception, including an
                // unreachable host, is caught below and reported as no connection.
                httpResponseTask.Wait();
                // Only 2xx status codes count as connected.
                return httpResponseTask.Result.IsSuccessStatusCode;
            }
            catch
            {
                return false;
            }
        }
    }
}
