/*
 * Looks up stored claims by claim GUID through ClaimRecord, and substitutes "0" for a null GUID
 * before the lookup.
 */
using Rallato.Persist.Common;
using Rallato.POAssist;
using Rallato.PORep.Production;

namespace ERA.DAL
{
    public class RALLATOClaimDAL
    {
        /// <summary>
        /// load Pelnero claim by claim GUID.
        /// </summary>
        public ClaimRecord LoadClaimByGUID(string guid, IConnection connection = null)
        {
            return Rallato.PORep.Production.ClaimRecord.
                SelectClaimByClaimGUID(guid ?? "0", connection);
        }

        /// <summary>
        /// Reads PatientId straight off the lookup result without checking whether a claim was
        /// found.
        /// </summary>
        public int GetPatientIdFromClaim(string guid, IConnection connection = null)
        {
            return Rallato.PORep.Production.ClaimRecord.
                SelectClaimByClaimGUID(guid ?? "0", connection).PatientId;
        }
    }
}
