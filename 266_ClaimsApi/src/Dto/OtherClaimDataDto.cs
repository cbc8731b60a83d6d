/*
 * Holds the received total, group number and insurer address for another claim, copied from an
 * IOtherClaimDataDao.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto_Interfaces;

namespace ClaimsApi.Dto
{
    public class OtherClaimDataDto
    {
        public decimal TotalReceived { get; set; }

        public string GroupNumber { get; set; }

        public IAddressDto InsuranceAddress { get; set; }

        public OtherClaimDataDto()
        {
            InsuranceAddress = new AddressDto();
        }

        /// <summary>
        /// Always replaces InsuranceAddress with a new AddressDto before copying, so this DTO never
        /// shares the DAO's address object. When the DAO has no address, the new object keeps its
        /// constructed defaults instead of becoming null.
        /// </summary>
        public void CopyFromDao(IOtherClaimDataDao otherClaimDataDao)
        {
            TotalReceived = otherClaimDataDao.TotalReceived;
            GroupNumber = otherClaimDataDao.GroupNumber;
            InsuranceAddress = new AddressDto();
            if (otherClaimDataDao.InsuranceAddress != null)
            {
                InsuranceAddress.Address1 = otherClaimDataDao.InsuranceAddress.Address1;
                InsuranceAddress.Address2 = otherClaimDataDao.InsuranceAddress.Address2;
                InsuranceAddress.CityName = otherClaimDataDao.InsuranceAddress.CityName;
                InsuranceAddress.CountryCd = otherClaimDataDao.InsuranceAddress.CountryCd;
                InsuranceAddress.PostalCd = otherClaimDataDao.InsuranceAddress.PostalCd;
                InsuranceAddress.StateCd = otherClaimDataDao.InsuranceAddress.StateCd;
                InsuranceAddress.CountrySubCode = otherClaimDataDao.InsuranceAddress.CountrySubCode;
            }
        }
    }
}
