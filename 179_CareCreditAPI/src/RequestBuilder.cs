using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;

namespace CareCreditAPI
{
    /// <summary>
    /// Builds the requests to the CareCredit web service. Its address is the setting
    /// CareCreditServiceUrl (CareCreditTestServiceUrl in test mode), an app setting or an
    /// environment variable, e.g. http://127.0.0.1:8813 for the loopback stand-in.
    /// </summary>
    public static class RequestBuilder
    {
        public static AuthorizedWebRequest GetTokenGenerationRequest(bool inTestMode)
        {
            return new AuthorizedWebRequest(GetUrl(inTestMode, Constants.TOKEN_GEN));
        }

        public static AuthorizedWebRequest GetAuthorizationRequest(bool inTestMode)
        {
            return new AuthorizedWebRequest(GetUrl(inTestMode, Constants.LOGIN_URL));
        }

        public static AuthorizedWebRequest GetPrefillRequest(bool inTestMode)
        {
            return new AuthorizedWebRequest(GetUrl(inTestMode, Constants.PREFILL_URL));
        }

        public static AuthorizedWebRequest GetPullBackRequest(bool inTestMode)
        {
            return new AuthorizedWebRequest(GetUrl(inTestMode, Constants.PULLBACK_URL));
        }

        private static string GetUrl(bool inTestMode, string call)
        {
            string key = inTestMode ? "CareCreditTestServiceUrl" : "CareCreditServiceUrl";
            string address = ConfigurationManager.AppSettings[key] ?? Environment.GetEnvironmentVariable(key);
            if (string.IsNullOrEmpty(address))
            {
                throw new InvalidOperationException("The setting " + key + " (the CareCredit service address) is missing");
            }
            return address.TrimEnd('/') + "/" + Constants.TMSPB + "/" + Constants.VERSION + "/" + call;
        }
    }

    /// <summary>One JSON POST to the service, with the OAuth token where the call needs it.</summary>
    public class AuthorizedWebRequest
    {
        private readonly HttpWebRequest _request;

        public AuthorizedWebRequest(string url)
        {
            _request = (HttpWebRequest)WebRequest.Create(url);
            _request.Method = "POST";
            _request.ContentType = "application/json";
            _request.Accept = "application/json";
        }

        public void SetAutorizationHeader(OAuthResponse oAuthResponse)
        {
            _request.Headers[HttpRequestHeader.Authorization] = (oAuthResponse.TokenType ?? "Bearer") + " " + oAuthResponse.AccessToken;
        }

        public void SetRequestBody(object body)
        {
            using (Stream stream = _request.GetRequestStream())
            {
                new DataContractJsonSerializer(body.GetType()).WriteObject(stream, body);
            }
        }

        /// <summary>An HTTP error status comes out as the WebException, whose Response holds the error body.</summary>
        public T GetResponse<T>()
        {
            using (WebResponse response = _request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
