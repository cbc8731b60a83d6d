/*
 * Contract for posting content to a URL and getting the response body back as a string, so the
 * transport can be replaced.
 */
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;

namespace PritaRex.WebSocketClient
{
    [SuppressMessage("ReSharper", "StringLiteralTypo", Justification = "URLs are not a mis-spelled.")]
    internal interface IHttpRequestHandler
    {
        Task<string> SendHttpRequestAsync(string url, StringContent content);
    }
}
