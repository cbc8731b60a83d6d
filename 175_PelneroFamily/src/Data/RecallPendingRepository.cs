/*
 * Loads a patient's pending recalls together with each recall type's name, and deletes a patient's
 * recall pending and recall type rows by patient id. Convert wraps a record without a name.
 * LoadAllForPatient supplies the name through a recall type lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.Family.Models;
using Rallato.PORep;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;

namespace Pelnero.Family.Data
{
    public class RecallPendingRepository : PersistentBaseRepository<RecallPending, RecallPendingRecord>
    {
        public RecallPendingRepository(IConnection connection) : base(connection) { }

        /// <summary>
        /// Gets all RecallPendings for a given patient ID
        /// </summary>
        /// <param name="patientId">Id of the patient</param>
        /// <returns>The pending recalls of the patient</returns>
        public IEnumerable<RecallPending> LoadAllForPatient(Int32 patientId)
        {
            // The pending records are copied into a list. The method uses yield, so the type
            // lookups run only as the caller iterates.
            var recallList = new List<RecallPendingRecord>(RecallPendingRecord.GetPendingRecallsForPatient(Connection, patientId));
            foreach (var recall in recallList)
            {
                var recallType = new RecallTypeRecord();
                // The type is first looked up by recall id and the patient's id. If the loaded row
                // has PatId 0, it is loaded again with patient id 0. For example, recall 7 for
                // patient 15 tries (7, 15) and then (7, 0).
                recallType.Load<RecallTypeRecord>(new object[] { recall.RecallId, patientId }, Connection);

                if (recallType?.PatId == 0)
                {
                    recallType.Load<RecallTypeRecord>(new object[] { recall.RecallId, 0 }, Connection);
                }
                
                // The name comes from whichever load ran last.
                yield return new RecallPending(recall, recallType.Name);
            }
        }

        /// <summary>
        /// Delete the recalls from Recall Pending and associated Recall Type records
        /// </summary>
        /// <param name="ccDueRecords">The pending recalls of the patient</param>
        /// <returns>False if deleting failed, otherwise true</returns>
        public bool Delete(IEnumerable<RecallPending> ccDueRecords)
        {
            // The patient id is taken from the first item only. The distinct nonzero ids are used
            // only to check whether any remain.
            var recallIdsToDelete = ccDueRecords.Where(x => x.Id != 0).Select(x => x.Id).Distinct().ToList();

            var patId = ccDueRecords.FirstOrDefault()?.PatientId;
            // Returns true with nothing deleted when the sequence is empty, when the first item
            // has a patient id of 0, or when every recall id is 0.
            if (patId == null || patId == 0 || recallIdsToDelete.Count == 0)
                return true;
            try
            {
                // RecallType rows are deleted before RecallPending rows. Both statements filter by
                // patid alone, not by the collected recall ids.
                Connection.ExecuteSQLNonQuery($"DELETE FROM admin.RecallType WHERE patid = {patId}");
                Connection.ExecuteSQLNonQuery($"DELETE FROM admin.RecallPending WHERE patid = {patId}");
            }
            catch (Exception e)
            {
                // An exception from either statement is written to the console and turned into
                // false. If the first statement already ran, its rows stay deleted.
                Console.WriteLine("[E]There was an error deleting patient recalls in archive code. " + e.Message);
                return false;
            }
            return true;
        }

        #region Protected Methods

        protected override RecallPending Convert(RecallPendingRecord persistentObject)
        {
            return new RecallPending(persistentObject);
        }

        #endregion
    }
}
