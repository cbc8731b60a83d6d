/*
 * Lists the pending recall records for a patient id, each with a settable guarantor id saved
 * through UpdateRecord.
 */
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace FamilyEdit.Data
{
    public interface IRecallPendingDao
    {
        int GuarId { get; set; }

        /// <summary>
        /// Returns void, so unlike most other save calls here it gives no success result.
        /// </summary>
        void UpdateRecord(IConnection con);

        List<IRecallPendingDao> LoadRecallPendingDaoRecords(int patientId, IConnection con);
    }
}
