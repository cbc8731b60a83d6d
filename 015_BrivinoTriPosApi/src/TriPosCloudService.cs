/*
 * Cloud variant of the service client, running on the shared request pipeline of the base class.
 * The host comes from an app setting or from a test-mode file, each request carries a fresh GUID
 * as its request id, and the authorization value is empty. Lane delete, lane listing and
 * activation-code calls use cloudapi/v1 paths, and the base class sends them and parses the JSON
 * replies.
 */
namespace Brivino.TriPos.Api
{
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using RequestHeaderFiles;

    using Brivino.TriPos.Api.RequestModels;
    using Brivino.TriPos.Api.ResponseModels;
    using Brivino.TriPos.Api.Settings;

    public class TriPosCloudService : TriPosService
    {
        public TriPosCloudService(ITriPosSettingsService triPosSettingsService) : base(triPosSettingsService)
        {
        }

        public override DeleteLaneResponse DeleteLane(int laneId, HeaderData headerData)
        {
            log.Info($"Send request = Remove Lane {laneId}");
            var deleteLaneResponse = DeserializeObject<DeleteLaneResponse>(
                SendRequest(HttpMethod.Delete, $"cloudapi/v1/lanes/{laneId}", "", JsonContentType, headerData));

            // A delete counts as successful when the response holds no Message text, whether null
            // or empty. Any message in the reply is treated as a failure.
            deleteLaneResponse.LaneDeleted = string.IsNullOrEmpty(deleteLaneResponse.Message)
                     && string.IsNullOrEmpty(deleteLaneResponse.Message);
            return deleteLaneResponse;
        }

        public override T GetConfiguredDevices<T>(HeaderData headerData)
        {
            log.Info("Send request = Get Cloud Lanes");
            return DeserializeObject<T>(SendRequest(HttpMethod.Get, "cloudapi/v1/lanes", "", JsonContentType, headerData));
        }

        public override ActivationCodeResponse GetNewActivationCode(int laneId, HeaderData headerData)
        {
            log.Info("Send request = Get Activation Code");
            return DeserializeObject<ActivationCodeResponse>(
                SendRequest(HttpMethod.Post, $"cloudapi/v1/lanes/{laneId}/activationCode", "", JsonContentType, headerData));
        }

        protected override string CreateRequestUrl(string port, string requestType)
        {
            // App setting TriPosCloudHost points the requests elsewhere (e.g. at this machine).
            var host = System.Configuration.ConfigurationManager.AppSettings["TriPosCloudHost"];
            // A non-empty TriPosCloudHost overrides both built-in hosts. A trailing slash is
            // trimmed first, so a host ending in "/" combined with "cloudapi/v1/lanes" gives one
            // slash between them. The port argument is not used by this class.
            if (!string.IsNullOrEmpty(host))
            {
                return $"{host.TrimEnd('/')}/{requestType}";
            }
            // With no override, TestMode picks the certification host or the production host. The
            // file check runs again on every URL build, so editing the file takes effect without a
            // restart.
            return TestMode() ? $"https://triposcert.vantiv.com/{requestType}" : $"https://tripos.vantiv.com/{requestType}";
        }

        /// <summary>
        /// Test mode is on only when triPosCloudApi.txt, in the same folder as the executing
        /// assembly, contains exactly "testmode=true", compared without case. A trailing newline or
        /// spaces make the match fail. A missing file, or any other read error, also gives false.
        /// </summary>
        private static bool TestMode()
        {
            try
            {
                var path =
                    System.IO.Path.GetDirectoryName(
                        System.Reflection.Assembly.GetExecutingAssembly()
                            .Location);

                var testfile = System.IO.Path.Combine(path, "triposCloudApi.txt");

                var testdata = System.IO.File.ReadAllText(testfile);

                return "testmode=true".Equals(testdata, StringComparison.CurrentCultureIgnoreCase); 
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Each call makes a new GUID and logs it, so every request goes out with its own
        /// tp-request-id header and can be found again in the log.
        /// </summary>
        protected override string GetRequestId()
        {
            var newGuid = Guid.NewGuid().ToString();
            log.Info("Request Id:" + newGuid);
            return newGuid;
        }

        protected override string CreateAuthorizationHeaders(HttpRequestMessage message, string postBody, string developerKey, string developerSecret)
        {
            // Returns an empty string, so cloud requests carry a tp-authorization header with no
            // value.
            return string.Empty;
        }

        public override bool IsTriPosRunning()
        {
            // Returns true without checking anything. This skips the base class's Windows service
            // check, which SendRequest runs before every request.
            return true;
        }
    }
}
