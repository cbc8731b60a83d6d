/*
 * Loads every claim row for a patient and returns each one wrapped in a PatientClaimRecord, so
 * callers work through the claim interface rather than the production record type.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.PORep.Production;

namespace FamilyEdit.Data
{
    // this is a direct to DB component
    public class PatientClaimDao : IPatientClaimDao
    {
        public IEnumerable<IPatientClaimRecord> SelectClaimByPatId(int patId, IConnection con)
        {
            // The list is always created, so a lookup that finds no claims yields an empty list,
            // never null.
            var patClaimList = new List<IPatientClaimRecord>();
            var claimRecordList = ClaimRecord.SelectClaimByPatId(patId, con);
            foreach (var claimRecord in claimRecordList)
            {
                var newClaimRec = new PatientClaimRecord(claimRecord);
                patClaimList.Add(newClaimRec);
            }
            return patClaimList;
        }
    }
}
