/*
 * Repository that turns stored multi-code records into multi-code models by loading each listed
 * subcode through the same connection.
 */
using System.Collections.Generic;
using Rallato.Office.API.ProcedureCodes.Models;
using Rallato.POAssist.Repository;
using Rallato.PORep;
using Rallato.Persist.Common;

namespace Rallato.Office.API.ProcedureCodes.Data
{
    public class MultiCodeRepository : PersistentBaseRepository<MultiCode, MultiCodeRecord>
    {
        public MultiCodeRepository(IConnection connection)
            : base(connection)
        {
        }

        protected override MultiCode Convert(MultiCodeRecord persistentObject)
        {
            var subcodes = new List<ProcedureCode>() ;
            foreach ( MultiCodeRecord.MultiCode_SubCode sub in persistentObject.SubCodes )
            {
                var subcode = new ProcedureCodeRecord(sub.CodeId, Connection) ;
                // Subcodes whose loaded record has CodeId 0 are skipped. For example, three listed
                // subcodes with one loading as CodeId 0 give a two-item list, in the original
                // order.
                if ( subcode.CodeId != 0 )
                {
                    subcodes.Add(new ProcedureCode(subcode));
                }
            }
            return new MultiCode(persistentObject, subcodes) ;
        }
    }
}
