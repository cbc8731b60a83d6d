/*
 * Publishes tracking events to Pendo over HTTP. PublishAsync converts a TrackingEvent to the Pendo
 * DTO through the converter, serializes it to JSON while skipping nulls, posts it through
 * IHttpClientService and logs the outcome. Publish is a fire-and-forget wrapper around
 * PublishAsync. GetEventBuilder hands out builders tied to this service's context service, so the
 * events they build take their context from it.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Pelnero.Tracing.EventTracking.Interfaces;
using Rallato.Common.Helpers;
using Brivino.Logging;

namespace Pelnero.Tracing.EventTracking.Pendo
{
    public class PendoTrackingEventService : ITrackingEventService
    {
        private readonly IPendoEventConverter pendoEventConverter;
        private readonly IHttpClientService httpClientService;
        private readonly ITrackingEventContextService pelneroTrackingEventContextService;
        private readonly ILog log = Logging.MakeLogger(typeof(PendoTrackingEventService));

        public PendoTrackingEventService(IPendoEventConverter pendoEventConverter, IHttpClientService httpClientService,
            ITrackingEventContextService pelneroTrackingEventContextService)
        {
            this.pendoEventConverter = pendoEventConverter;
            this.httpClientService = httpClientService;
            this.pelneroTrackingEventContextService = pelneroTrackingEventContextService;
        }
            
        /// <summary>
        /// Each call returns a new builder, so separate callers never share event ids, names or
        /// properties.
        /// </summary>
        public ITrackingEventBuilder GetEventBuilder()
        {
            return new TrackingEventBuilder(pelneroTrackingEventContextService);
        }

        /// <summary>
        /// Starts PublishAsync without waiting for it. The empty continuation discards the result,
        /// and because PublishAsync catches its own exceptions, the caller learns nothing about
        /// success or failure.
        /// </summary>
        public void Publish(TrackingEvent trackingEvent)
        {
            PublishAsync(trackingEvent).ContinueWith((Task result) =>
            {
                return;
            });
        }

        /// <summary>
        /// Failures in conversion, in sending, and non-200 responses all end in the catch block,
        /// where they are logged and not rethrown.
        /// </summary>
        public async Task PublishAsync(TrackingEvent trackingEvent)
        {
            try
            {
                var pendoTrackingEventJson = JsonHelper.ToJsonIgnoreNull(pendoEventConverter.Convert(trackingEvent));
                var httpRequestMessage = GetHttpRequestMessage(pendoTrackingEventJson);
                var response = await httpClientService.SendAsync(httpRequestMessage).ConfigureAwait(false);

                // Only 200 counts as success. Any other status, including other 2xx codes and the
                // 400 that HttpClientService returns after a transport exception, is logged here.
                // It is then logged again by the catch below, through the thrown exception.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    var errorMessage = $"PubishAsync returned status code: {response.StatusCode} publishing event: {pendoTrackingEventJson}";
                    log.Error(errorMessage);
                    throw new HttpRequestException(errorMessage);
                }

                log.Info("PubishAsync sent the Pendo TrackEvent: " + pendoTrackingEventJson);
            }
            catch (Exception ex)
            {
                // The event is serialized again for the log, with all of its properties.
                log.Error("Exception occured sending Pendo TrackEvent: " + JsonHelper.ToJson(trackingEvent));
                log.Error("Pendo tracking event exception stack trace: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Builds the POST request. The JSON body is sent as UTF-8 with content type
        /// application/json. The target comes from configuration, falling back to Pendo's public
        /// track endpoint, and an integration-key header is attached.
        /// </summary>
        private HttpRequestMessage GetHttpRequestMessage(string pendoTrackingEvent)
        {
            // App setting PendoTrackUrl points the events elsewhere (e.g. at this machine).
            var trackUrl = System.Configuration.ConfigurationManager.AppSettings["PendoTrackUrl"] ?? "https://app.pendo.io/data/track";
            return new HttpRequestMessage(HttpMethod.Post, trackUrl)
            {
                Content = new StringContent(pendoTrackingEvent, Encoding.UTF8, "application/json"),
                Method = HttpMethod.Post,
                Headers = { {"x-pendo-integration-key", "YOUR_PENDO_INTEGRATION_KEY"} }
            };
        }
    }
}
