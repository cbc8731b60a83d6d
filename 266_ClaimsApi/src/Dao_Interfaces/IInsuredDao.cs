/*
 * Declares a DAO that loads the insured record for a patient id.
 */
using Rallato.PORep.Misc.Guestimate;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IInsuredDao
    {
        InsuredRecord Load(int patientId, IConnection connection);
    }
}
