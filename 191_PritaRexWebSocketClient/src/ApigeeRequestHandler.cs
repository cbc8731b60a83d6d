/*
 * Builds a password-grant token URL from a user's connection details and posts an empty JSON body
 * to it through an injectable HTTP handler. The result is the response text.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;

namespace PritaRex.WebSocketClient
{
    internal class ApigeeRequestHandler : IApigeeRequestHandler
    {
        private readonly IHttpRequestHandler _httpRequestHandlerHandler;

        /// <summary>
        /// With no handler passed in, a new HttpRequestHandler is used; any other
        /// IHttpRequestHandler can be supplied instead.
        /// </summary>
        internal ApigeeRequestHandler(IHttpRequestHandler httpRequestHandler = null)
        {
            _httpRequestHandlerHandler = httpRequestHandler ?? new HttpRequestHandler();
        }

        async Task<string> IApigeeRequestHandler.SendHttpRequestAsync(UserConnectionInfo user)
        {
            // The request carries no payload. All credentials travel in the query string that
            // FormatJwtUrl builds.
            var content = new StringContent(string.Empty, Encoding.UTF8, "application/json");
            var url = FormatJwtUrl(user);

            return await _httpRequestHandlerHandler.SendHttpRequestAsync(url, content);
        }

        [SuppressMessage("ReSharper", "LocalizableElement", Justification = "The delimiter does not need to be localized.")]
        [SuppressMessage("ReSharper", "StringLiteralTypo", Justification = "Authentication URL is not mis-spelled.")]
        private string FormatJwtUrl(UserConnectionInfo user)
        {
            // Throws before any request is made when ApigeeUrl is null, empty or whitespace.
            if (string.IsNullOrWhiteSpace(user.ApigeeUrl))
            {
                throw new ArgumentException("Apigee URL cannot be empty or null.");
            }

            var encodedPassword = new StringBuilder(WebUtility.UrlEncode(user.Password));

            // When an API key is present, it is added to the encoded password after a fixed
            // delimiter character, so both travel in the one password parameter. Each part is
            // URL-encoded separately, and the delimiter is appended as it is.
            if (!string.IsNullOrWhiteSpace(user.ApiKey))
            {
                var delimiter = (char) 1060;
                encodedPassword.Append(delimiter);
                encodedPassword.Append(WebUtility.UrlEncode(user.ApiKey));
            }

            var url = $"{user.ApigeeUrl}?grant_type=password&username={WebUtility.UrlEncode(user.Username)}&password={encodedPassword}";
            return url;
        }
    }
}
