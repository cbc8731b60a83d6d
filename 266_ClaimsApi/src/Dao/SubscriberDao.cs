/*
 * Builds a Patient from a patient ID and a connection.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.POAssist;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao
{
    public class SubscriberDao : ISubscriberDao
    {
        public Patient Load(int patientId, IConnection connection)
        {
            return new Patient(patientId, connection);
        }
    }
}
