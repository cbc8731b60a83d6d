// Stand-in for VALDETIA.Common's web API client: GET <VALDETIA.ApiUrl>/<request> on the URL the host's settings name.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace VALDETIA.Common
{
    public static class Security
    {
        /// <summary>
        /// TLS 1.2 for the web API.
        /// </summary>
        public static void Load()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
    }

    public abstract class Role
    {
        public abstract string Name { get; }
    }

    public class RolePractice : Role
    {
        public override string Name => "practice";
    }

    public class RemoteAppGetRequest<T>
    {
        public RemoteAppGetRequest(string name, Role role)
        {
            Name = name;
            Role = role;
        }

        public string Name { get; }
        public Role Role { get; }
    }

    public class RemoteAppProviderGetResponse
    {
        [JsonProperty("external_id")]
        public string ExternalId { get; set; }
    }

    public class RemoteAppUserInfo
    {
        [JsonProperty("parent_id")]
        public string VALDETIAParentId { get; set; }
    }

    public class RemoteConfiguration
    {
        public RemoteConfiguration(RemoteApp app)
        {
        }
    }

    public class TokenSource
    {
        private readonly Uri baseUri;

        internal TokenSource(Uri baseUri)
        {
            this.baseUri = baseUri;
        }

        /// <summary>
        /// The VALDETIA domain that the tokens are for: the API's host.
        /// </summary>
        public Task<string> Domain(CancellationToken ct) => Task.FromResult(baseUri.Host);
    }

    public class RemoteApp
    {
        private static readonly Lazy<RemoteApp> local = new Lazy<RemoteApp>(() =>
            new RemoteApp(new Uri(ConfigurationManager.AppSettings["VALDETIA.ApiUrl"] ?? throw new ConfigurationErrorsException("VALDETIA.ApiUrl is not set."))));
        private static readonly HttpClient http = new HttpClient();
        private readonly Uri baseUri;

        private RemoteApp(Uri baseUri)
        {
            this.baseUri = new Uri(baseUri.ToString().TrimEnd('/') + "/");
            TokenSource = new TokenSource(baseUri);
        }

        /// <summary>
        /// The VALDETIA installation of this machine.
        /// </summary>
        public static RemoteApp Local => local.Value;

        public TokenSource TokenSource { get; }

        public Task<RemoteAppUserInfo> UserInfo => Get<RemoteAppUserInfo>("user_info", null, new Dictionary<string, string>(), CancellationToken.None);

        public Task<T> Send<T>(RemoteAppGetRequest<T> request, Dictionary<string, string> parameters, CancellationToken ct) =>
            Get<T>(request.Name, request.Role, parameters, ct);

        private async Task<T> Get<T>(string name, Role role, Dictionary<string, string> parameters, CancellationToken ct)
        {
            string query = string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            using (var message = new HttpRequestMessage(HttpMethod.Get, new Uri(baseUri, name + (query.Length > 0 ? "?" + query : ""))))
            {
                if (role != null)
                    message.Headers.Add("X-Role", role.Name);
                using (var response = await http.SendAsync(message, ct))
                {
                    string body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        throw new HttpRequestException($"{name}: {(int)response.StatusCode} {body}");
                    return JsonConvert.DeserializeObject<T>(body);
                }
            }
        }
    }
}
