/*
 * Posts content to a URL and returns the response body as text. It returns an empty string when no
 * response object comes back.
 */
using System.Net.Http;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;

namespace PritaRex.WebSocketClient
{
    [SuppressMessage("ReSharper", "StringLiteralTypo", Justification = "URLs are not a mis-spelled.")]
    internal class HttpRequestHandler : IHttpRequestHandler
    {
        /// <summary>
        /// Static, so every handler instance shares this one client.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        async Task<string> IHttpRequestHandler.SendHttpRequestAsync(string url, StringContent content)
        {
            var response = Task.Run(() => Client.PostAsync(url, content)).Result;

            if (response != null)
            {
                return await response.Content.ReadAsStringAsync();
            }

            return string.Empty;
        }
    }
}
