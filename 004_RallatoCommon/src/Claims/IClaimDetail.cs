using System.Collections.Generic;

namespace Rallato.Common.Claims
{
    /// <summary>
    /// Procedures is a mutable List, so callers can change what it holds.
    /// </summary>
    public interface IClaimDetail
    {
        int ClaimId { get; }
        List<IClaimProcedureDetail> Procedures { get; }
    }
}
