/*
 * Holds a postal address as seven JSON-mapped strings plus an AddressId that has no JSON
 * attribute, with a test for an all-blank address and a copy into another instance. Both helpers
 * work on the same seven strings and leave AddressId out, so an address holding only an id counts
 * as empty and a copy target keeps its own id.
 */
using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using ClaimsApi.Dao_Interfaces;



namespace ClaimsApi.Dto
{
    [Serializable]
    public class AddressDto : IAddressDto
    {
        public int AddressId { get; set; }
        [JsonProperty("address1")]
        public string Address1 { get; set; }
        [JsonProperty("address2")]
        public string Address2 { get; set; }
        [JsonProperty("cityName")]
        public string CityName { get; set; }
        [JsonProperty("countryCd")]
        public string CountryCd { get; set; }
        [JsonProperty("countrySubCode")]
        public string CountrySubCode { get; set; }
        [JsonProperty("postalCd")]
        public string PostalCd { get; set; }
        [JsonProperty("stateCd")]
        public string StateCd { get; set; }

        /// <summary>
        /// True only when all seven strings are null or ""; a value of " " counts as content and
        /// makes the result false.
        /// </summary>
        public bool IsAddressDtoEmpty()
        {
            return (string.IsNullOrEmpty(Address1) &&
                    string.IsNullOrEmpty(Address2) &&
                    string.IsNullOrEmpty(CityName) &&
                    string.IsNullOrEmpty(CountryCd) &&
                    string.IsNullOrEmpty(CountrySubCode) &&
                    string.IsNullOrEmpty(PostalCd) &&
                    string.IsNullOrEmpty(StateCd));
        }

        /// <summary>
        /// Overwrites the target's seven strings, nulls included, so the target must be non-null;
        /// strings are immutable, so shared references never tie later edits of the two objects
        /// together.
        /// </summary>
        internal void CopyTo(AddressDto CopyToAddress)
        {
            CopyToAddress.Address1 = this.Address1;
            CopyToAddress.Address2 = this.Address2;
            CopyToAddress.CityName = this.CityName;
            CopyToAddress.CountryCd = this.CountryCd;
            CopyToAddress.CountrySubCode = this.CountrySubCode;
            CopyToAddress.PostalCd = this.PostalCd;
            CopyToAddress.StateCd = this.StateCd;
        }
    }
}
