/*
 * Declares a postal address whose JsonProperty attributes fix each property's JSON name in camel
 * case, such as address1 for Address1 and postalCd for PostalCd.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IAddressDto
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
