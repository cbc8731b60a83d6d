/*
 * Shared client for the payment service. Most operations serialize a request model to JSON, send
 * it through SendRequest and parse the reply body into a typed response. SendRequest reads the
 * settings, checks the service and the settings, asks the subclass for the URL, authorization
 * value and request id, then sends synchronously. The reversal, void, return and token-sale calls
 * take a different route, through a new ExpressService each time. Parsing never fails on bad
 * member values: the error handler marks each error handled and puts fallback values into the
 * members it knows.
 */
namespace Brivino.TriPos.Api
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.ServiceProcess;
    using System.Text;
    using System.Threading.Tasks;
    using Brivino.Logging;
    using Brivino.Pos.Entities;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using RequestHeaderFiles;
    using RequestModels;
    using ResponseModels;
    using Brivino.TriPos.Api.Express;
    using Brivino.TriPos.Api.Settings;

    public abstract class TriPosService : ITriPosService
    {
        /// <summary>
        /// Read again on every SendRequest, so changed settings apply without creating a new
        /// service instance.
        /// </summary>
        private readonly ITriPosSettingsService triPosSettingsService;

        protected const string JsonContentType = "application/json";

        /// <summary>
        /// The logger is always created for TriPosService, so the cloud and direct subclasses log
        /// under the same source.
        /// </summary>
        protected readonly ILog log = Logging.MakeLogger(typeof(TriPosService));

        public abstract DeleteLaneResponse DeleteLane(int laneId, HeaderData headerData);

        public abstract T GetConfiguredDevices<T>(HeaderData headerData);

        public abstract ActivationCodeResponse GetNewActivationCode(int laneId, HeaderData getHeaderData);

        protected abstract string CreateRequestUrl(string port, string requestType);

        /// <summary>
        /// A null or whitespace result means the request is sent without a tp-request-id header.
        /// </summary>
        protected abstract string GetRequestId();

        /// <summary>
        /// Called first in CreateRequestHeaders, while the message has no custom headers and no
        /// content yet. The string returned becomes the tp-authorization header.
        /// </summary>
        protected abstract string CreateAuthorizationHeaders(HttpRequestMessage message, string postBody, string developerKey, string developerSecret);

        /// <summary>
        /// Windows service name used by both IsInstalled and IsTriPosRunning. It is virtual so a
        /// subclass can check a different service.
        /// </summary>
        protected virtual string TriPosServiceName { get; } = "TriPosService";

        /// <summary>
        /// Used both as the logged text and as the TriPosException message when the service check
        /// fails.
        /// </summary>
        public string TriPosNotRunningMessage { get; } = "Unable to communicate with triPOS." + Environment.NewLine + Environment.NewLine
            + "This issue may be resolved by restarting Windows. If the problem persists, please contact the Contoso Support team at 1-800-555-0100 and press the option for Support.";

        protected TriPosService(ITriPosSettingsService triPosSettingsService)
        {
            this.triPosSettingsService = triPosSettingsService;
        }

        /// <summary>
        /// Null members are dropped from the JSON before it is POSTed to api/v1/sale. Whatever body
        /// comes back, an error reply included, is parsed as SaleResponse.
        /// </summary>
        public SaleResponse Sale(SaleRequest saleRequest, HeaderData headerData)
        {
            var jsonObject = SerializeObject(saleRequest);
            log.Info("Send request = Sale");
            return DeserializeObject<SaleResponse>(SendRequest(HttpMethod.Post, "api/v1/sale", jsonObject, JsonContentType, headerData));
        }

        public RefundResponse IndependentRefund(RequestModels.RefundRequest refundRequest, HeaderData headerData)
        {
            var jsonObject = SerializeObject(refundRequest);
            log.Info("Send request = Independent Refund/refund");
            return DeserializeObject<RefundResponse>(SendRequest(HttpMethod.Post, "api/v1/refund", jsonObject, JsonContentType, headerData));
        }

        /// <summary>
        /// Reversal, DebitReversal, Void, Return and PaymentAccountSale never call SendRequest, so
        /// neither the service-running check nor the settings check applies to them. Each one
        /// creates its own ExpressService and returns that service's result as it is.
        /// </summary>
        public ReversalResponse Reversal(ExpressVoidRequest reversalRequest, HeaderData headerData)
        {
            log.Info("Send request = Reversal");
            ExpressService expressService = new ExpressService();
            ReversalResponse reversalResponse = expressService.Reversal(reversalRequest, headerData);
            return reversalResponse;
        }

        public ReversalResponse DebitReversal(ExpressVoidRequest reversalRequest, HeaderData headerData)
        {
            log.Info("Send request = DebitReversal");
            ExpressService expressService = new ExpressService();
            ReversalResponse reversalResponse = expressService.DebitReversal(reversalRequest, headerData);
            return reversalResponse;
        }

        public VoidResponse Void(ExpressVoidRequest voidRequest, HeaderData headerData)
        {
            log.Info("Send request = Void");
            ExpressService expressService = new ExpressService();
            VoidResponse voidResponse = expressService.Void(voidRequest, headerData);
            return voidResponse;
        }

        public ReturnResponse Return(ExpressReturnRequest returnRequest, HeaderData headerData)
        {
            log.Info("Send request = Return/Refund");
            ExpressService expressService = new ExpressService();
            ReturnResponse refund = expressService.Return(returnRequest, headerData);
            return refund;
        }

        public SaleResponse PaymentAccountSale(string token, SaleRequest saleRequest, HeaderData headerData)
        {
            log.Info("Send request = Sale");
            var expressService = new ExpressService();
            SaleResponse refund = expressService.PaymentAccountSale(token, saleRequest, headerData);
            return refund;
        }

        public AuthorizationResponse Authorization(PatientData patientData, AuthorizationRequest authorizationRequest, HeaderData headerData)
        {
            var jsonObject = SerializeObject(authorizationRequest);
            log.Info("Send request = Authorization");
            return DeserializeObject<AuthorizationResponse>(SendRequest(HttpMethod.Post, "api/v1/authorization", jsonObject, JsonContentType, headerData));
        }

        /// <summary>
        /// GET with an empty body, so the message gets no content and no Content-Type header.
        /// </summary>
        public SignatureResponse GetSignatureDevices(HeaderData headerData)
        {
            string postBody = string.Empty;
            log.Info("Send request = Signature");
            return DeserializeObject<SignatureResponse>(SendRequest(HttpMethod.Get, "api/v1/signature", postBody, JsonContentType, headerData));
        }

        public GetLaneSignatureResponse GetSignature(int laneId, HeaderData headerData)
        {
            string postBody = string.Empty;
            log.Info("Send request = Get Lane Signature");
            return DeserializeObject<GetLaneSignatureResponse>(SendRequest(HttpMethod.Get, $"api/v1/signature/{laneId}", postBody, JsonContentType, headerData));
        }

        private static void SetMarketCodeToIdentifyAsTokenizedTransaction(SaleRequest saleRequest)
        {
            if (saleRequest.Configuration == null)
            {
                saleRequest.Configuration = new RequestConfiguration();
            }
            saleRequest.Configuration.MarketCode = @"DirectMarketing";
        }

        private string BuildReturn(string transactionId, string paymentType)
        {
            return "api/v1/return/" + transactionId + "/" + paymentType;
        }

        private string BuildReversal(string transactionId, string paymentType)
        {
            return "api/v1/reversal/" + transactionId + "/" + paymentType;
        }

        private string BuildVoid(string transactionId)
        {
            return "api/v1/void/" + transactionId;
        }

        public bool IsInstalled()
        {
            return DoesServiceExist(TriPosServiceName);
        }

        /// <summary>
        /// Returns true or throws; it never returns false. A status other than Running throws
        /// inside the try block. The catch then wraps it, together with any failure to read the
        /// status (for example, no such service), in a TriPosException carrying
        /// TriPosNotRunningMessage.
        /// </summary>
        public virtual bool IsTriPosRunning()
        {
            try
            {
                using (ServiceController serviceController = new ServiceController(TriPosServiceName))
                {
                    if (serviceController.Status != ServiceControllerStatus.Running)
                    {
                        log.Error("Service Controller Status " + serviceController.Status.ToString("G"));
                        throw new TriPosException(serviceController.Status.ToString("G"));
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                log.Error(TriPosNotRunningMessage, e);
                throw new TriPosException(TriPosNotRunningMessage, e);
            }
        }

        /// <summary>
        /// The path is relative, so the subclass's CreateRequestUrl decides which host receives the
        /// new lane.
        /// </summary>
        public CloudLaneResponse CreateCloudLaneRequest(CloudLaneRequest cloudLaneRequest, HeaderData headerData)
        {
            log.Info("Send request = Get Lanes");
            var postBody = SerializeObject(cloudLaneRequest);
            return DeserializeObject<CloudLaneResponse>(SendRequest(HttpMethod.Post, "cloudapi/v1/lanes", postBody, JsonContentType, headerData));
        }

        public CreateLaneResponse CreateSerialLaneRequest(SerialLane createSerialLaneRequest, HeaderData headerData)
        {
            return SerialLaneRequest<CreateLaneResponse>(HttpMethod.Post, createSerialLaneRequest, headerData);
        }

        public UpdateLaneResponse UpdateSerialLaneRequest(SerialLane updateSerialLaneRequest, HeaderData headerData)
        {
            // An update goes to the lane's own path: for LaneId 5 this is
            // api/v1/configuration/lanes/serial/5. A create posts to the bare collection path
            // instead.
            return SerialLaneRequest<UpdateLaneResponse>(HttpMethod.Put, updateSerialLaneRequest, headerData, FormatUriLaneId(updateSerialLaneRequest.LaneId));
        }

        public StatusResponse GetDeviceStatus(int laneId, HeaderData headerData)
        {
            log.Info($"Send request = Get Status/Idle {laneId}");
            // Status is read by POSTing to api/v1/idle, with the lane id inside the JSON body
            // rather than in the path.
            var postBody = SerializeObject(new LaneStatusRequest(laneId));
            return DeserializeObject<StatusResponse>(SendRequest(HttpMethod.Post, "api/v1/idle", postBody, JsonContentType, headerData));
        }

        public IdleMessageResponse SetIdleScreenMessage(string idleMessage, int laneId, HeaderData headerData)
        {
            log.Info($"Setting TriPos cloud device idle screen message {laneId}");
            var postBody = SerializeObject(new IdleMessageRequest { IdleMessage = idleMessage });
            // The idle message is sent as a PUT to the lane's idle profile under cloudapi/v1,
            // whichever subclass is in use.
            return DeserializeObject<IdleMessageResponse>(SendRequest(HttpMethod.Put, $"cloudapi/v1/lanes/{laneId}/profiles/idle", postBody, JsonContentType, headerData));
        }

        public CloudLaneResponse GetConfiguredDevice(int laneId, HeaderData headerData)
        {
            log.Info($"Send request = Get Cloud Lane {laneId}");
            var response = DeserializeObject<CloudLaneResponse>(SendRequest(HttpMethod.Get, $"cloudapi/v1/lanes/{laneId}", "", JsonContentType, headerData));
            return response;
        }

        /// <summary>
        /// laneId is a path suffix, not a number. It is empty for a create and "/5"-style for an
        /// update through FormatUriLaneId. It is joined with no separator, so it must bring its own
        /// leading slash.
        /// </summary>
        private T SerialLaneRequest<T>(HttpMethod httpMethod, SerialLane createSerialLaneRequest, HeaderData headerData, string laneId = "")
        {
            var postBody = SerializeObject(createSerialLaneRequest);
            log.Info("Send request = Update Lane " + laneId);
            return DeserializeObject<T>(SendRequest(httpMethod, "api/v1/configuration/lanes/serial" + laneId, postBody, JsonContentType, headerData));
        }

        private static string FormatUriLaneId(int laneId)
        {
            return "/" + laneId;
        }

        private static bool DoesServiceExist(string serviceName)
        {
            // The name comparison is ordinal and case-sensitive, so a service registered under
            // different casing counts as missing.
            return ServiceController.GetServices().Any(serviceController => serviceController.ServiceName.Equals(serviceName));
        }

        /// <summary>
        /// Null members are left out, so optional request fields that were never set do not appear
        /// in the body at all.
        /// </summary>
        private static string SerializeObject<T>(T saleRequest)
        {
            return JsonConvert.SerializeObject(saleRequest, JsonSerializeSettings());
        }

        /// <summary>
        /// Protected so the subclasses parse with the same error recovery. An empty reply body
        /// gives default(T), which is null for reference types.
        /// </summary>
        protected static T DeserializeObject<T>(string serializedObject)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings { Error = HandleDeserializationError };
            return JsonConvert.DeserializeObject<T>(serializedObject, settings);
        }

        /// <summary>
        /// Every error is marked handled, so parsing carries on and the member that failed keeps
        /// its default value. Each fixer then checks whether the error concerns a member it knows
        /// and, if so, writes a fallback. For example, a statusCode in a SaleResponse that cannot
        /// be converted leaves parsing running and sets StatusCode to None.
        /// </summary>
        private static void HandleDeserializationError(object sender, ErrorEventArgs e)
        {
            e.ErrorContext.Handled = true;
            UpdateInvalidSaleResponseValues(e);
            UpdateInvalidSaleResponseProcessorValues(e);
            UpdateInvalidSaleResponseSignatureValues(e);
            UpdateInvalidBaseLaneValues(e);
        }

        private static void UpdateInvalidBaseLaneValues(ErrorEventArgs e)
        {
            // ErrorContext.Member holds the JSON property name, and Equals compares it to "driver"
            // case-sensitively, so a reply using "Driver" would not get the Unknown fallback.
            if (e.CurrentObject is BaseLane && Equals(e.ErrorContext.Member, "driver"))
            {
                ((BaseLane)e.CurrentObject).Driver = "Unknown";
            }
        }

        private static void UpdateInvalidSaleResponseSignatureValues(ErrorEventArgs e)
        {
            if (e.CurrentObject is Signature && Equals(e.ErrorContext.Member, "statusCode"))
            {
                ((Signature)e.CurrentObject).SignatureStatusCode = SignatureStatusCode.Unknown;
            }
        }

        /// <summary>
        /// The two Processor codes fall back to Unknown independently of each other. Errors on any
        /// other Processor member are still marked handled but keep their default values.
        /// </summary>
        private static void UpdateInvalidSaleResponseProcessorValues(ErrorEventArgs e)
        {
            if (e.CurrentObject is Processor)
            {
                if (Equals(e.ErrorContext.Member, "expressResponseCode"))
                {
                    ((Processor)e.CurrentObject).ExpressResponseCode = ExpressResponseCode.Unknown;
                }
                else if (Equals(e.ErrorContext.Member, "hostResponseCode"))
                {
                    ((Processor)e.CurrentObject).HostResponseCode = HostResponseCode.Unknown;
                }
            }
        }

        private static void UpdateInvalidSaleResponseValues(ErrorEventArgs e)
        {
            if (e.CurrentObject is SaleResponse && Equals(e.ErrorContext.Member, "statusCode"))
            {
                ((SaleResponse)e.CurrentObject).StatusCode = StatusCode.None;
            }
        }

        private static JsonSerializerSettings JsonSerializeSettings()
        {
            return new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, MissingMemberHandling = MissingMemberHandling.Ignore };
        }

        /// <summary>
        /// The service check runs first and throws TriPosException when the service is down. The
        /// ArgumentException below is therefore reached only when the settings are incomplete or
        /// requestType is empty.
        /// </summary>
        protected string SendRequest(HttpMethod httpMethod, string requestType, string postBody, string contentType, HeaderData headerData)
        {
            var triPosSettings = triPosSettingsService.GetSettings();

            if (IsTriPosRunning() && TriPosSettingsValid(requestType, triPosSettings))
            {
                string url = CreateRequestUrl(triPosSettings.Port, requestType);
                return ReadResponse(SendHttpRequest(httpMethod, postBody, contentType, url, triPosSettings.DeveloperKey, triPosSettings.DeveloperSecret, headerData));
            }
            log.Error("Unable to retrieve necessary settings from Tripos Config file");
            throw new ArgumentException("Unable to retrieve necessary settings from Tripos Config file");
        }

        /// <summary>
        /// The body is read whatever the HTTP status, so error replies still reach
        /// DeserializeObject. Wait blocks the calling thread until the whole body has been read.
        /// </summary>
        private static string ReadResponse(HttpResponseMessage response)
        {
            Task<string> readAsStringAsync = response.Content.ReadAsStringAsync();
            readAsStringAsync.Wait();
            return readAsStringAsync.Result;
        }

        /// <summary>
        /// Key and port must be non-empty, and the secret must not be blank or whitespace only.
        /// triposSettings must not be null, because it is dereferenced without a check.
        /// </summary>
        private static bool TriPosSettingsValid(string requestType, TriPosSettings triposSettings)
        {
            return !string.IsNullOrEmpty(requestType) &&
                   !string.IsNullOrEmpty(triposSettings.DeveloperKey) &&
                   !string.IsNullOrWhiteSpace(triposSettings.DeveloperSecret) &&
                   !string.IsNullOrEmpty(triposSettings.Port);
        }

        /// <summary>
        /// Failures during the send surface from Wait as an AggregateException, for example a
        /// refused connection or a timeout. That case gets the message advising the user to verify
        /// the transaction. Any other exception, such as a malformed URL rejected by new Uri or a
        /// header value rejected by Add, gets a generic TriPosException.
        /// </summary>
        private HttpResponseMessage SendHttpRequest(HttpMethod httpMethod, string postBody, string contentType, string url, string developerKey, string developerSecret, HeaderData headerData)
        {
            try
            {
                HttpResponseMessage httpResponseMessage;
                // The client is disposed when the using block ends, yet the response stays
                // readable. SendAsync's default completion option has already buffered the whole
                // body.
                using (var client = new HttpClient())
                {
                    var message = new HttpRequestMessage(httpMethod, new Uri(url));
                    CreateRequestHeaders(message, postBody, contentType, developerKey, developerSecret, headerData);
                    var sendAsync = client.SendAsync(message);
                    sendAsync.Wait();
                    httpResponseMessage = sendAsync.Result;
                }
                return httpResponseMessage;
            }
            catch (AggregateException ae)
            {
                string message =
                    BrivinoProductFactory.ApplicationName + " was unable to communicate with Worldpay.\r\n\r\n" +
                    "If the transaction was completed from the payment device, it is recommended that you log in on the Worldpay iQ website" +
                    " to verify that the transaction was successfully processed by Worldpay." +
                    " Once verified, you may need to manually post the transaction to the Ledger.";

                log.Error(message, ae);
                throw new TriPosException(message, ae);
            }
            catch (Exception e)
            {
                log.Error("Unable to send request to TriPos", e);
                throw new TriPosException("Unable to send request to TriPos", e);
            }
        }

        /// <summary>
        /// HeaderData values are added as they are, and TriPosDebugLogs is sent in its ToString
        /// form. Headers.Add checks values and can throw, and SendHttpRequest wraps any such
        /// failure in a TriPosException.
        /// </summary>
        private void CreateRequestHeaders(HttpRequestMessage message, string postBody, string contentType, string developerKey, string developerSecret, HeaderData headerData)
        {
            var authorizationHeader = CreateAuthorizationHeaders(message, postBody, developerKey, developerSecret);
            message.Headers.Add("tp-authorization", authorizationHeader);
            message.Headers.Add("tp-application-id", headerData.ApplicationId);
            message.Headers.Add("tp-application-name", headerData.ApplicationName);
            message.Headers.Add("tp-application-version", headerData.ApplicationVersion);
            message.Headers.Add("tp-return-logs", headerData.TriPosDebugLogs.ToString());
            message.Headers.Add("tp-express-acceptor-id", headerData.AcceptorId);
            message.Headers.Add("tp-express-account-id", headerData.AccountId);
            message.Headers.Add("tp-express-account-token", headerData.AccountToken);
            message.Headers.Add("accept", contentType);
            var requestId = GetRequestId();
            if (!string.IsNullOrWhiteSpace(requestId))
            {
                message.Headers.Add("tp-request-id", requestId);
            }
            // Content, and with it a Content-Type header with a UTF-8 charset, is added only for a
            // non-blank body. Calls that pass "" therefore send no content at all.
            if (!string.IsNullOrWhiteSpace(postBody))
            {
                message.Content = new StringContent(postBody, Encoding.UTF8, contentType);
            }
        }
    }
}
