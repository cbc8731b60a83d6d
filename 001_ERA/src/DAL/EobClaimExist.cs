using ERA.Interfaces;
using Rallato.PORep.EOB;
using Rallato.Persist.Common;

namespace ERA.DAL
{
    public class EobClaimExist : IEobClaimDao
    {
        /// <summary>
        /// Determines whether EOBClaim batch exists.
        /// </summary>
        /// <param name="eobId">The eob identifier.</param>
        /// <param name="connection">The connection.</param>
        /// <returns>true if the batch was already received; otherwise false</returns>
        public bool Exists(string eobId, IConnection connection = null)
        {
            return EOBClaimBatchRecord.RefNumberReceived(eobId, connection);
        }
    }
}
