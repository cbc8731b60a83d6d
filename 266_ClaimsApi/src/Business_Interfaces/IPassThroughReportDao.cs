/*
 * Declares a DAO that stores report text through a given connection.
 */
using Rallato.Persist.Common;

namespace ClaimsApi.Business_Interfaces
{
    public interface IPassThroughReportDao
    {
        bool Create(string reportData, IConnection connection);
    }
}
