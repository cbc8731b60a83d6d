/*
 * Sends claim data over HTTP with the inherited client and reports failure as a 500 response
 * instead of throwing. Each request gets the base class's JWT, a JSON header describing the
 * installed version and the OS, and a JSON body for POST or PUT only. Test mode depends on the
 * contents of a text file beside the executable.
 */
using ClaimsApi.Dto;
using Rallato.HttpBase;
using Rallato.Shared.Nondb;
using Brivino.Logging;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace ClaimsApi.Dao
{
    public class HttpRequestDao : HttpBaseDataServices, IHttpRequestDao
    {
        private static readonly ILog log = Logging.MakeLogger<HttpRequestDao>();

        public HttpResponseMessage PostClaim(HttpMethod httpMethod, string postBody, string url)
        {
            return SendHttpRequest(httpMethod, postBody, url);
        }

        /// <summary>
        /// Blocks on SendAsync through Result. Any exception, from the registry read through the
        /// send, is logged and returned as a 500 response.
        /// </summary>
        private HttpResponseMessage SendHttpRequest(HttpMethod httpMethod, string postBody, string url)
        {
            try
            {
                var request = new HttpRequestMessage(httpMethod, url);
                AddJwt(request, null);
                AddPmsVersionHeader(request);
                AddBody(postBody, request);
                return Client.SendAsync(request).Result;
            }
            catch (Exception e)
            {
                log.Error("Unable to send claims to Data Services", e);
                return new HttpResponseMessage()
                {
                    StatusCode = HttpStatusCode.InternalServerError
                };
            }
        }

        private void AddBody(string postBody, HttpRequestMessage message)
        {
            // Other methods, such as GET, go out with no content, and postBody is ignored.
            if (message.Method == HttpMethod.Post || message.Method == HttpMethod.Put)
            {
                message.Content = new StringContent(postBody, Encoding.UTF8, "application/json");
            }
        }

        private static void AddPmsVersionHeader(HttpRequestMessage message)
        {
            // The OS product name comes from the Windows NT CurrentVersion registry key under
            // LocalMachine.
            var windowsVersionKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
            string versionInfo = JsonConvert.SerializeObject(new PmsVersionInfoDto()
            {
                pmsVersion = RegFuncs.GetAppSettingsString("General", "Installed Version", ""),
                pmsType = "RALLATO",
                osVersion = Environment.OSVersion.ToString(),
                osType = (string)windowsVersionKey.GetValue("productName")
            });
            // The header value is the serialized JSON object, not separate fields.
            message.Headers.Add("X-PMSVersionInfo", versionInfo);
        }

        protected override bool IsTestMode()
        {
            try
            {
                // The whole file text must equal "testmode", ignoring case, so any extra text in
                // the file makes this false. A missing or unreadable file also gives false.
                string mode = File.ReadAllText(Path.Combine(RegFuncs.GetPelneroExePath(), "ClaimsApi.txt"));
                return "testmode".Equals(mode, StringComparison.CurrentCultureIgnoreCase);
            }
            catch
            {
                return false;
            }
        }
    }
}
