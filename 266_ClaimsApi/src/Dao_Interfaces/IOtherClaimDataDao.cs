/*
 * Declares a DAO whose BuildOtherClaimInfoDto takes the claim DAO, the claim and a connection,
 * alongside settable total received, group number and insurance address properties.
 */
using Rallato.Persist.Common;
using Rallato.Common.Claims;
using ClaimsApi.Dto_Interfaces;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IOtherClaimDataDao
    {
        decimal TotalReceived { get; set; }
        string GroupNumber { get; set; }
        IAddressDto InsuranceAddress { get; set; }
        bool BuildOtherClaimInfoDto(IClaim2Dao claim2Dao, IClaim claim, IConnection connection);
    }
}
