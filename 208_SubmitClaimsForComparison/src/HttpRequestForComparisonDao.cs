/*
 * Sends a claim body to a data service over HTTP, adding headers through the inherited AddJwt, a
 * JSON header describing the PMS and OS versions, and a DTXAPIEnabled header set to false.
 * PostClaim only delegates to SendHttpRequest, which builds the message, applies the headers, then
 * the body, and sends it through the base class's Client. Any exception is logged and turned into
 * a 500 response, so callers get a response object instead of an exception. IsTestMode overrides
 * the base check using a text file beside the executable.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using ClaimsApi.Dao;
using ClaimsApi.Dto;
using Rallato.HttpBase;
using Rallato.Shared.Nondb;
using Brivino.Logging;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace SubmitClaimsForComparison
{
    public class HttpRequestForComparisonDao : HttpBaseDataServices, IHttpRequestDao
    {
        private static readonly ILog log = Logging.MakeLogger<HttpRequestDao>();

        public HttpResponseMessage PostClaim(HttpMethod httpMethod, string postBody, string url)
        {
            return SendHttpRequest(httpMethod, postBody, url);
        }

        private HttpResponseMessage SendHttpRequest(HttpMethod httpMethod, string postBody, string url)
        {
            try
            {
                var request = new HttpRequestMessage(httpMethod, url);
                AddJwt(request, null);
                AddPmsVersionHeader(request);
                AddHeaderToDuplicateOntoDupeStack(request);
                AddBody(postBody, request);
                // Result blocks the calling thread until the send completes; a failed send
                // surfaces as an AggregateException, which the catch below handles like any other
                // error.
                return Client.SendAsync(request).Result;
            }
            catch (Exception e)
            {
                log.Error("Unable to send claims to Data Services", e);

                return new HttpResponseMessage
                {
                    StatusCode = HttpStatusCode.InternalServerError
                };
            }
        }

        private void AddHeaderToDuplicateOntoDupeStack(HttpRequestMessage message)
        {
            message.Headers.Add("DTXAPIEnabled", "false");
        }

        private void AddBody(string postBody, HttpRequestMessage message)
        {
            // Only POST and PUT get content; for any other method postBody is ignored, so a GET
            // goes out with no body even when one is passed.
            if (message.Method == HttpMethod.Post || message.Method == HttpMethod.Put)
            {
                message.Content = new StringContent(postBody, Encoding.UTF8, "application/json");
            }
        }

        private static void AddPmsVersionHeader(HttpRequestMessage message)
        {
            var registryKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
            // The header value is the DTO serialized to JSON; if the registry key cannot be opened
            // (null) or has no productName value, osType becomes "Not available".
            var pmsVersionInfo = JsonConvert.SerializeObject(
                new PmsVersionInfoDto { pmsVersion = RegFuncs.GetAppSettingsString("General", "Installed Version", ""),
                    pmsType = "RALLATO", 
                    osVersion = Environment.OSVersion.ToString(),
                    osType = (string)(registryKey?.GetValue("productName") ?? "Not available")
                });
            message.Headers.Add("X-PMSVersionInfo", pmsVersionInfo);
        }
        
        protected override bool IsTestMode()
        {
            try
            {
                var content = File.ReadAllText(Path.Combine(RegFuncs.GetPelneroExePath(), "ClaimsApi.txt"));
                // Test mode holds only when the file's whole text equals "testmode", ignoring
                // case, so a trailing newline makes it false; a missing or unreadable file also
                // yields false.
                return "testmode".Equals(content, StringComparison.CurrentCultureIgnoreCase);
            }
            catch
            {
                return false;
            }
        }
    }
}
