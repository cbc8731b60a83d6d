/*
 * Sends HTTP requests, either returning a task for the response or sending without returning one.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Pelnero.Tracing.EventTracking.Interfaces
{
    public interface IHttpClientService
    {
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage requestMessage);
        void Send(HttpRequestMessage requestMessage);
    }
}
