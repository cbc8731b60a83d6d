/*
 * Declares a patient address with the same seven camel-case JSON names as IAddressDto. It has no
 * access modifier, so it is internal to its assembly.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ClaimsApi.Interface
{
    interface IPatientAddressDto
    {
        [JsonProperty("address1")]
        string Address1 { get; set; }

        [JsonProperty("address2")]
        string Address2 { get; set; }

        [JsonProperty("cityName")]
        string CityName { get; set; }

        [JsonProperty("countryCd")]
        string CountryCd { get; set; }

        [JsonProperty("countrySubCode")]
        string CountrySubCode { get; set; }

        [JsonProperty("postalCd")]
        string PostalCd { get; set; }

        [JsonProperty("stateCd")]
        string StateCd { get; set; }
    }
}
