using System;
using System.Linq;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;

namespace Brivino.TriPos.Api.RequestHeaderFiles
{
    /// <summary>
    /// Signed tp-authorization value: an HMAC of the method, URI, headers already on the request
    /// and body, keyed with the developer secret, plus the nonce and date that make it single-use.
    /// </summary>
    public class AuthorizationHeader
    {
        public string Version { get; private set; }
        public string Algorithm { get; private set; }
        public string Credential { get; private set; }
        public string SignedHeaders { get; private set; }
        public string Nonce { get; private set; }
        public string RequestDate { get; private set; }
        public string Signature { get; private set; }

        public static AuthorizationHeader Create(HttpRequestHeaders headers, Uri uri, string body, string method, string version, string algorithm, string nonce, string requestDate, string developerKey, string developerSecret)
        {
            var names = headers.Select(h => h.Key.ToLowerInvariant()).OrderBy(n => n).ToList();
            var canonical = new StringBuilder()
                .Append(method.ToUpperInvariant()).Append('\n')
                .Append(uri.AbsolutePath).Append('\n')
                .Append(uri.Query.TrimStart('?')).Append('\n');
            foreach (var header in headers.OrderBy(h => h.Key.ToLowerInvariant()))
            {
                canonical.Append(header.Key.ToLowerInvariant()).Append(':').Append(string.Join(",", header.Value)).Append('\n');
            }
            canonical.Append(body ?? string.Empty).Append('\n').Append(nonce).Append('\n').Append(requestDate);

            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(developerSecret ?? string.Empty)))
            {
                var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(canonical.ToString()));
                return new AuthorizationHeader
                {
                    Version = version,
                    Algorithm = algorithm,
                    Credential = developerKey,
                    SignedHeaders = string.Join(";", names),
                    Nonce = nonce,
                    RequestDate = requestDate,
                    Signature = BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant()
                };
            }
        }

        public override string ToString()
        {
            return $"Version={Version}, Algorithm={Algorithm}, Credential={Credential}, SignedHeaders={SignedHeaders}, Nonce={Nonce}, RequestDate={RequestDate}, Signature={Signature}";
        }
    }
}
