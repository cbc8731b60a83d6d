/*
 * Local variant of the service client. Requests go to localhost on the configured port, carry an
 * HMAC-based tp-authorization value and have no request id. Lane listing and lane deletion use
 * api/v1/configuration paths, and activation codes are not supported; the base class does the
 * sending and parsing.
 */
namespace Brivino.TriPos.Api
{
    using System;
    using System.Net.Http;
    using RequestHeaderFiles;
    using RequestModels;
    using ResponseModels;
    using Brivino.TriPos.Api.Settings;

    public class TriPosDirectService : TriPosService
    {
        public TriPosDirectService(ITriPosSettingsService triPosSettingsService) : base(triPosSettingsService)
        {
        }

        protected override string CreateRequestUrl(string port, string requestType)
        {
            return $"http://localhost:{port}/{requestType}";
        }

        protected override string GetRequestId()
        {
            // Returns empty, so CreateRequestHeaders leaves out the tp-request-id header.
            return string.Empty;
        }

        public override DeleteLaneResponse DeleteLane(int laneId, HeaderData headerData)
        {
            log.Info($"Send request = Delete Lane {laneId}");
            return DeserializeObject<DeleteLaneResponse>(SendRequest(HttpMethod.Delete, $"api/v1/configuration/lanes/serial/{laneId}", "", JsonContentType, headerData));
        }

        public override T GetConfiguredDevices<T>(HeaderData headerData)
        {
            log.Info("Send request = Get Lanes");
            return DeserializeObject<T>(SendRequest(HttpMethod.Get, "api/v1/configuration/lanes", "", JsonContentType, headerData));
        }

        public override ActivationCodeResponse GetNewActivationCode(int laneId, HeaderData getHeaderData)
        {
            throw new NotSupportedException();
        }

        protected override string CreateAuthorizationHeaders(HttpRequestMessage message, string postBody, string developerKey, string developerSecret)
        {
            // This runs before any other header or content is set on the message, so the request
            // body is passed separately as postBody. The header is built from the message URI, the
            // method and the developer key and secret. Each call also adds a new GUID and a
            // round-trip UTC timestamp, so no two requests get the same value.
            return AuthorizationHeader.Create(message.Headers, message.RequestUri, postBody, message.Method.Method, "1.0", "TP-HMAC-SHA1", Guid.NewGuid().ToString(), DateTime.UtcNow.ToString("O"), developerKey, developerSecret).ToString();
        }
    }
}
