/*
 * Declares a DAO that sends acknowledgements to a list of URLs, using a token obtained through an
 * async delegate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IAcknowledgementDao
    {
        void SendAcks(List<string> urls, Func<Task<string>> getToken);
    }
}
