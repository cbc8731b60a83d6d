/*
 * Talks to the Practice Optimizer sign-on endpoint through the HTTP client inherited from
 * HttpBaseDataServices, and opens the resulting pages through Process.Start. DoAuth posts the JWT,
 * customer id, check hash and start page as a form to url + "/sso-request", reads the body
 * synchronously and maps it onto SingleSignOnResponse. IsTestMode reads a local text file and, as
 * a side effect, fills TestCustomerId, so that property is only current after IsTestMode or
 * IsInTestMode has run.
 */
namespace Pelnero.BillingStatements.PracticeOptimizer
{
    using Pelnero.BillingStatements.Entities.Daos;
    using Rallato.HttpBase;
    using Brivino.Logging;
    using Brivino.TriPos.Api;
    using Rallato.Shared.Nondb;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Net.Http;
    using System.Runtime.Serialization;

    public class LaunchPracticeOptimizerService : HttpBaseDataServices, ILaunchPracticeOptimizerService
    {
        private readonly ILog log = Logging.MakeLogger(typeof(LaunchPracticeOptimizerService));
        public string TestCustomerId { get; set; }

        private static T DeserializeObject<T>(string serializedObject)
        {
            return JsonConvert.DeserializeObject<T>(serializedObject);
        }

        /// <summary>
        /// Blocks on the async read so callers stay synchronous; the whole body comes back as one
        /// string.
        /// </summary>
        private static string ReadResponse(HttpResponseMessage response)
        {
            var result = response.Content.ReadAsStringAsync();
            result.Wait();
            return result.Result;
        }

        private HttpResponseMessage SendHttpRequestEncoded(HttpMethod httpMethod, string url, string startPage, string encodedJWT, string customerId, string hashCheckData)
        {
            try
            {
                // The endpoint path is appended here, so callers pass only the base URL.
                url += "/sso-request";
                var request = new HttpRequestMessage(httpMethod, new Uri(url));
                // Only POST and PUT carry the form body; other methods are sent with no content.
                if (httpMethod == HttpMethod.Post || httpMethod == HttpMethod.Put)
                {
                    var postData = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", encodedJWT),
                        new KeyValuePair<string, string>("added_data", customerId),
                        new KeyValuePair<string, string>("check_data", hashCheckData),
                        new KeyValuePair<string, string>("start_page", startPage),
                    };

                    // FormUrlEncodedContent percent-encodes each pair and sets the
                    // application/x-www-form-urlencoded content type.
                    request.Content = new FormUrlEncodedContent(postData);
                }

                var result = Client.SendAsync(request);
                result.Wait();
                return result.Result;
            }
            catch (Exception ex)
            {
                // Any failure, including a malformed URL or a network error that Wait surfaces as
                // an AggregateException, is logged and rethrown as TriPosException with the
                // original as inner exception.
                log.Error("Unable to send request to Express", ex);
                throw new TriPosException("Unable to send request to Express", ex);
            }
        }

        public string GetJwt()
        {
            return base.GetJwt();
        }

        /// <summary>
        /// Exposes the protected IsTestMode through the service interface, and so also refreshes
        /// TestCustomerId.
        /// </summary>
        public bool IsInTestMode()
        {
            return IsTestMode();
        }


        protected override bool IsTestMode()
        {
            try
            {
                var systemPath = RegFuncs.GetPelneroExePath();
                var fileContents = File.ReadAllText(Path.Combine(systemPath, "practiceOptimizer.txt"));
                // Text before the first '=' selects the mode and the text after it becomes
                // TestCustomerId; "TestMode=1234" gives true and "1234". Anything after a second
                // '=' is dropped.
                var splitContents = fileContents.Split('=');
                TestCustomerId = splitContents.Length > 1 ? splitContents[1] : string.Empty;
                // The lowered prefix is tested as a substring of "testmode", so "test" or "mode"
                // also count.
                return "testmode".Contains(splitContents[0].ToLower(CultureInfo.CurrentCulture));
            }
            catch
            {
                // A missing file or any read error means normal mode; TestCustomerId keeps
                // whatever value it had.
                return false;
            }
        }
        
        public string DoAuth(string startPage, string url, string jwt, string customerId, string hashCheckData)
        {
            var call = SendHttpRequestEncoded(HttpMethod.Post, url, startPage, jwt, customerId, hashCheckData);
            var response = DeserializeObject<SingleSignOnResponse>(ReadResponse(call));
            // A non-empty errorCode in the reply becomes an exception, which the use case catches
            // to fall back to the login page.
            if (!string.IsNullOrEmpty(response.ErrorCode))
            {
                throw new Exception("Error code: " + response.ErrorCode);
            }
            return response.AccessToken;
        }

        public void OpenPracticeOptimizerWebpage(string url, string access_token)
        {
            // The access token is appended to the query string as returned, with no further
            // encoding.
            Process.Start(url + "/sso?access_token=" + access_token);
        }

        public void OpenPracticeOptimizerLoginWebpage(string url, string startPage)
        {
            Process.Start(url + startPage);
        }
    }

    /// <summary>
    /// Json.NET honours DataContract and DataMember, so the JSON keys access_token and errorCode
    /// map onto these properties.
    /// </summary>
    [DataContract]
    public class SingleSignOnResponse
    {
        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }
        [DataMember(Name = "errorCode")]
        public string ErrorCode { get; set; }
    }
}
