/*
 * Declares sending acknowledgements to a list of URLs, with a delegate that supplies a token
 * string asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERA.Interfaces
{
    public interface IAcknowledgementDao
    {
        void SendAcks(List<String> urls, Func<Task<string>> getToken);
    }
}
