/*
 * Adds bearer tokens to outgoing requests, fetching them synchronously from a token endpoint.
 * GetJwt loads the stored DataServices login and builds a password-grant URL. The host comes from
 * app settings, then test mode, then the production address. GetJwt posts that URL and reads
 * access_token from the JSON reply, and any failure yields an empty token. AddJwt puts either that
 * token or one from a caller-supplied delegate into the Authorization header. SendAcknowledgement
 * uses AddJwt for a blocking GET through the shared client.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using Rallato.PORep.Misc;
using Newtonsoft.Json;
// The esUserInfo login types are kept in EServicesUserType (018).
using EsUserInfoTypeEnum = Rallato.PORep.Misc.EServicesUserType;

namespace Rallato.HttpBase;

public abstract class HttpBaseDataServices : HttpBase
{
    protected abstract bool IsTestMode();

    protected void AddJwt(HttpRequestMessage httpRequestMessage, Func<Task<string>>? getToken = null)
    {
        // A supplied delegate takes the place of GetJwt, and its task is blocked on through
        // Result, so the call waits for the token.
        string token = getToken != null ? getToken().Result : GetJwt();

        httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
    }

    protected HttpResponseMessage SendAcknowledgement(string url,Func<Task<string>>? getToken = null)
    {
        var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);

        AddJwt(httpRequestMessage,getToken);
        var resultingTask = Client.SendAsync(httpRequestMessage);

        resultingTask.Wait();

        return resultingTask.Result;
    }


    protected string GetJwt()
    {
        // Any exception from loading settings, sending or parsing is swallowed, so callers get an
        // empty string instead of an exception.
        try
        {
            DataServicesSettings dataServicesSettings = LoadDataServicesSettings();
            var url = BuildTokenUrl("/ds/accesstoken", dataServicesSettings);
            using HttpResponseMessage response = SendHttpRequest(url);

            var rawMessage = ReadResponse(response);
            var accessToken = DeserializeObject<TokenResponse>(rawMessage).access_token;
            return accessToken;
        }
        catch
        {
        }
        return string.Empty;
    }

    private HttpResponseMessage SendHttpRequest(string url)
    {
        var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, url);
        var resultingTask = Client.SendAsync(httpRequestMessage);

        return resultingTask.Result;
    }

    private static string ReadResponse(HttpResponseMessage response)
    {
        return response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// App setting DataServicesHost points the token requests elsewhere (e.g. at this machine). Read once,
    /// before any encoding: under Mono, the first URL-encoding of a non-ASCII character switches a process
    /// without an entry assembly (a test host) to System.Web's configuration, which lacks the setting.
    /// </summary>
    private static readonly string DataServicesHost = System.Configuration.ConfigurationManager.AppSettings["DataServicesHost"];

    private string BuildTokenUrl(string command, DataServicesSettings dataServicesSettings)
    {
        // When an API key is present, it is joined to the password after the character Ф before
        // encoding. For example, password pw and key k are encoded together as the single password
        // value pwФk.
        var apiKey = string.IsNullOrEmpty(dataServicesSettings.ApiKey) ? string.Empty : "Ф" + dataServicesSettings.ApiKey;

        var paramString = "grant_type=password&username=" + HttpUtility.UrlEncode(dataServicesSettings.UserName)
                                                          + "&password=" + HttpUtility.UrlEncode(dataServicesSettings.Password + apiKey);

        // A set DataServicesHost wins, with its trailing slash trimmed so that the command's
        // leading slash is not doubled.
        if (!string.IsNullOrEmpty(DataServicesHost))
            return DataServicesHost.TrimEnd('/') + command + "?" + paramString;

        if (IsTestMode())
            return "https://test.api.example" + command + "?" + paramString;

        return "https://dataservices.api.example" + command + "?" + paramString;
    }

    private static T DeserializeObject<T>(string serializedObject)
    {
        return JsonConvert.DeserializeObject<T>(serializedObject);
    }

    private DataServicesSettings LoadDataServicesSettings()
    {
        // Only the first returned record supplies the login.
        var dataServicesSettingsEntities = esUserInfoRecord.LoadUserInfoByType(null,(short)EsUserInfoTypeEnum.DataServices);

        return new DataServicesSettings
        {
            UserName = dataServicesSettingsEntities[0].UserName,
            Password = dataServicesSettingsEntities[0].UnMaskedPass(),
            ApiKey = dataServicesSettingsEntities[0].API_Token
        };
    }

    private class DataServicesSettings
    {
        public string? UserName { get; set; }

        public string? Password { get; set; }

        public string? ApiKey { get; set; }

        /// <summary>
        /// The password is left out of the text form.
        /// </summary>
        public override string ToString() => $"{ApiKey} {UserName}";
    }

    private class TokenResponse
    {
        /// <summary>
        /// Only access_token is read from the reply, while the other fields are filled by
        /// deserialization but not used here.
        /// </summary>
        public string access_token { get; set; }

        public string token_type { get; set; }

        public string status { get; set; }

        public string title { get; set; }

        public string description { get; set; }
    }
}
