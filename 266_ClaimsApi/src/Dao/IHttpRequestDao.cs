/*
 * Declares a DAO that sends a request body to a URL using the given HTTP method.
 */
using System.Net.Http;

namespace ClaimsApi.Dao
{
    public interface IHttpRequestDao
    {
        HttpResponseMessage PostClaim(HttpMethod httpMethod, string postBody, string url);
    }
}
