/*
 * Loads the pending recall records for a patient, wraps each in its own DAO, and lets callers
 * reassign the guarantor and save each record.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace FamilyEdit.Data
{
    public class RecallPendingDao : IRecallPendingDao
    {
        private RecallPendingRecord _recallPendingRecord;

        public List<IRecallPendingDao> LoadRecallPendingDaoRecords(int patientId, IConnection con)
        {
            var updRecallPendingRecords = new List<IRecallPendingDao>();
            // The lookup takes the connection first and the patient id second.
            var recallPendingRecords = RecallPendingRecord.GetPendingRecallsForPatient(con, patientId);
            foreach (var recallPendingRecord in recallPendingRecords)
            {
                var updRecallPendingRecord = new RecallPendingDao()
                    {
                        _recallPendingRecord = recallPendingRecord
                    };
                updRecallPendingRecords.Add(updRecallPendingRecord);
            }
            return updRecallPendingRecords;
        }

        public int GuarId
        {
            get { return _recallPendingRecord.GuarantorId; }
            set { _recallPendingRecord.GuarantorId = value; }
        }

        public void UpdateRecord(IConnection con)
        {
            // The record's update result is discarded, so callers get no success flag from this
            // method.
            _recallPendingRecord.Update(con);
        }
    }
}
