using System;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    /// <summary>
    /// Whether a guarantor's account has claims not yet paid (admin.claim status other than 2 and 3, the
    /// statement SQL's unpaid filter).
    /// </summary>
    public class ClaimsDao : IClaimsDao
    {
        public bool HasPendingClaims(int guarantorId)
        {
            return HasPendingClaims(guarantorId, null);
        }

        public bool HasPendingClaims(int guarantorId, IConnection connection)
        {
            var con = connection ?? new Manager().CreateConnection();
            var count = con.ExecuteSQLScalarQuery(
                "SELECT COUNT(*) FROM admin.claim WHERE guarid = ? AND status <> 2 AND status <> 3",
                new SPParamTuple("@guarId", guarantorId));
            return Convert.ToInt32(count) > 0;
        }
    }
}
