/*
 * Contract for fetching a user's token response as raw text.
 */
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;

namespace PritaRex.WebSocketClient
{
    
    internal interface IApigeeRequestHandler
    {
        Task<string> SendHttpRequestAsync(UserConnectionInfo user);
    }
}
