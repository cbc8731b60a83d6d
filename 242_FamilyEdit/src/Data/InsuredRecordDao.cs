/*
 * Passes the insured-patient lookup straight to InsuredRecord.IsPatientFound with the caller's id
 * list and connection.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.PORep.Misc.Guestimate;

namespace FamilyEdit.Data {
    public class InsuredRecordDao : IInsuredRecordDao {
        public InsuredRecordDao() {
        }

        public bool IsPatientFound(int insuredId, List<int> patIdList, IConnection con) {
            return InsuredRecord.IsPatientFound(insuredId, patIdList, con);
        }
    }
}
