/*
 * Converts stored recall records into continuing-care models. Pending recalls for one patient
 * become ContinuingCarePend items, and recall type records become ContinuingCareType name and id
 * pairs. Each method builds a new list in the order the record query returns.
 */
using Rallato.ApptBook.API.Models;
using Rallato.Persist.Common;
using Rallato.PORep;
using System.Collections.Generic;

namespace Rallato.ApptBook.API.Dao
{
    public class ContinuingCarePendingDao : IContinuingCarePendingDao
    {
        /// <summary>
        /// Returns one item per pending recall of the patient. With no records, the list is empty
        /// rather than null.
        /// </summary>
        public List<ContinuingCarePend> GetContinuingCareForPatient(IConnection connection, int patid)
        {
            var pendingRecalls = new List<ContinuingCarePend>();

            var records = RecallPendingRecord.GetPendingRecallsForPatient(connection, patid);

            foreach (RecallPendingRecord r in records)
            {
                pendingRecalls.Add(GetContinuingCarePendingFromRecallPending(r));
            }
            return pendingRecalls;
        }

        /// <summary>
        /// RecallId is copied into CCTypeId, so a pending item's type id lines up with the TypeId
        /// produced by GetContinuingCareTypes.
        /// </summary>
        private ContinuingCarePend GetContinuingCarePendingFromRecallPending(RecallPendingRecord recallPending)
        {
            ContinuingCarePend CCP = new ContinuingCarePend();
            CCP.CCTypeId = recallPending.RecallId;
            CCP.DueDate = recallPending.DueDate;
            CCP.PatientId = recallPending.PatientId;

            return CCP;
        }

        public List<ContinuingCareType> GetContinuingCareTypes(IConnection connection)
        {
            var ccs = new List<ContinuingCareType>();

            var recallTypes = RecallTypeRecord.SelectByPatId(0);

            foreach (RecallTypeRecord record in recallTypes)
            {
                ccs.Add(new ContinuingCareType { Name = record.Name, TypeId = record.RecallId });
            }
            return ccs;
        }
    }
}
