using System;

namespace DBConnectionProtocol.Interfaces
{
    public interface ICertificatesHelper
    {
        bool GetExpirationDate(string certificatePath, out DateTime daysTillExpiration);
    }
}
