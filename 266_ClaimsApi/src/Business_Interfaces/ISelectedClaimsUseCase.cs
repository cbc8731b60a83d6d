/*
 * Declares the use case that loads claim and attachment ids for a numeric claim type selection,
 * using a connection the caller supplies.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace ClaimsApi.Business_Interfaces
{
    public interface ISelectedClaimsUseCase
    {
        List<IClaimAndAttachmentId> LoadClaimIds(int claimTypeSelection, IConnection connection);
    }
}
