/*
 * Builds an InsuredRecord from an insured ID and a connection.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao
{
    public class InsuredDao : IInsuredDao
    {
        public InsuredRecord Load(int insuredId, IConnection connection)
        {
            return new InsuredRecord(insuredId, connection);
        }
    }
}
