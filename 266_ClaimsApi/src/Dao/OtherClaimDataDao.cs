/*
 * Fills total received, group number and insurance address from a claim's primary claim, if it has
 * one. It loads the primary claim through the IClaim2Dao it is given. The results stay in
 * properties for the caller to read.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto;
using ClaimsApi.Dto_Interfaces;
using Rallato.Common.Claims;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao
{
    public class OtherClaimDataDao : IOtherClaimDataDao
    {
        public decimal TotalReceived
        {
            get;
            set;
        }

        public string GroupNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Always returns true. With PrimClaimID 0, nothing is changed, so the values from the
        /// constructor or from an earlier call on this instance remain.
        /// </summary>
        public bool BuildOtherClaimInfoDto(IClaim2Dao claim2Dao, IClaim claim, IConnection connection)
        {
            if (claim.PrimClaimID != 0)
            {
                var primaryClaim = claim2Dao.Load(claim.PrimClaimID, connection);
                TotalReceived = primaryClaim.TotalReceived;
                GroupNumber = primaryClaim.Insurance.GroupNum;
                // CountryCd and the other unset address fields keep their defaults.
                // InsuranceAddress stays null until a claim with a primary claim has been
                // processed.
                InsuranceAddress = new AddressDto()
                {
                    Address1 = primaryClaim.Insurance.CompanyStreet,
                    Address2 = primaryClaim.Insurance.CompanyStreet2,
                    StateCd = primaryClaim.Insurance.CompanyState,
                    CityName = primaryClaim.Insurance.CompanyCity,
                    PostalCd = primaryClaim.Insurance.CompanyZip
                };
            }

            return true;
        }

        public IAddressDto InsuranceAddress
        {
            get;
            set;
        }

        public OtherClaimDataDao()
        {
            TotalReceived = 0.0M;
            GroupNumber = string.Empty;
        }
    }
}
