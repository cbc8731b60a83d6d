/*
 * Declares a DAO that loads a subscriber as a Patient by patient id.
 */
using Rallato.POAssist;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface ISubscriberDao
    {
        Patient Load(int patientId, IConnection connection);
    }
}
