/*
 * Turns stored appointment-reason records into ApptReason models by looking up, over the
 * repository's connection, the procedure code named by each record's ADA code.
 */
using System.Linq;
using Rallato.POAssist.Repository;
using Rallato.Office.API.ProcedureCodes.Models;
using Rallato.Persist.Common;
using Rallato.PORep;
using Rallato.PORep.Misc;

namespace Rallato.Office.API.ProcedureCodes.Data
{
    public class ApptReasonRepository : PersistentBaseRepository<ApptReason, DefAppointmentReasonRecord>
    {
        public ApptReasonRepository(IConnection connection) : base(connection)
        {
        }

        protected override ApptReason Convert(DefAppointmentReasonRecord persistentObject)
        {
            // Only the first matching record is used. If there is no match, or the match has
            // CodeId 0, Convert returns null instead of a model.
            var code = ProcedureCodeRecord.LoadByADACode(persistentObject.ADACode, Connection).FirstOrDefault();

            if(code != null && code.CodeId != 0)
            {
                return new ApptReason(persistentObject, new ProcedureCode(code));
            }

            return null;
        }
    }
}
