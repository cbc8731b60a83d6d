/*
 * Sends HTTP requests through the Client inherited from HttpBase. Any exception becomes a logged
 * error plus a synthetic 400 response, so callers check status codes instead of catching
 * exceptions.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Pelnero.Tracing.EventTracking.Interfaces;
using Rallato.HttpBase;
using Brivino.Logging;

namespace Pelnero.Tracing.HttpClient
{
    public class HttpClientService : HttpBase, IHttpClientService
    {
        private readonly ILog log = Logging.MakeLogger(typeof(HttpClientService));

        /// <summary>
        /// Starts the request and discards its response without waiting.
        /// </summary>
        public void Send(System.Net.Http.HttpRequestMessage requestMessage)
        {
            SendAsync(requestMessage).ContinueWith(taskwithresponse =>
            {
                return;
            }).ConfigureAwait(false);
        }

        public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage requestMessage)
        {
            try
            {
                // These ServicePointManager settings apply to the whole process. Each send
                // re-applies them for every HTTP caller in the process, which limits TLS to
                // version 1.2.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                return await Client.SendAsync(requestMessage).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                log.Error("Exception occurred sending http request: " + ex.Message);
                log.Error("Exception occurred sending http request: " + ex.StackTrace);
                // This 400 comes from no server. Callers such as PendoTrackingEventService treat
                // it like any other non-200 status.
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }
    }
}
