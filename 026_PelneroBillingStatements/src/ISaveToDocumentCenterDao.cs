/*
 * Saves a formatted statement for a patient, optionally on the caller's connection.
 */
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements
{
    public interface ISaveToDocumentCenterDao
    {
        void Save(string formattedStatement, int patientId);
        void Save(string formattedStatement, int patientId, IConnection connection);
    }
}
