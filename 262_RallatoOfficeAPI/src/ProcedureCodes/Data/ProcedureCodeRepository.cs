/*
 * Repository that maps procedure code records to models, with a lookup by ADA code that uses the
 * first matching record.
 */
using System.Linq;
using Rallato.Office.API.ProcedureCodes.Models;
using Rallato.POAssist.Repository;
using Rallato.PORep;
using Rallato.Persist.Common;

namespace Rallato.Office.API.ProcedureCodes.Data
{
    public class ProcedureCodeRepository : PersistentBaseRepository<ProcedureCode, ProcedureCodeRecord>
    {
        public ProcedureCodeRepository(IConnection connection)
            : base(connection)
        {
        }

        public virtual ProcedureCode LoadByADACode(string adaCode)
        {
            var records = ProcedureCodeRecord.LoadByADACode(adaCode, Connection);
            var record = records?.FirstOrDefault();
            // A null result, an empty list or a first record with CodeId 0 all return null. Later
            // matches are never examined.
            if ( record != null && record.CodeId != 0 )
            {
                return Convert(record);
            }

            return null;
        }

        protected override ProcedureCode Convert(ProcedureCodeRecord persistentObject)
        {
            return new ProcedureCode(persistentObject);
        }
    }
}
