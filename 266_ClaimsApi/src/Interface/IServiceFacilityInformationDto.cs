/*
 * Declares the service facility block of a claim: identifiers and a nested address and entity,
 * each with a JSON key, plus one flag.
 */
using ClaimsApi.Dto;
using Newtonsoft.Json;

namespace ClaimsApi.Interface
{
    public interface IServiceFacilityInformationDto
    {
        [JsonProperty("commercialNbr")]
        string CommercialNbr { get; set; }

        [JsonProperty("locationNbr")]
        string LocationNbr { get; set; }

        [JsonProperty("serviceFacilityAddress")]
        AddressDto ServiceFacilityAddress { get; set; }

        [JsonProperty("serviceFacilityEntityInfo")]
        EntityInfoDto ServiceFacilityEntityInfo { get; set; }

        [JsonProperty("serviceFacilityNPI")]
        string ServiceFacilityNPI { get; set; }

        [JsonProperty("serviceFacilityTaxIdNbr")]
        string ServiceFacilityTaxIdNbr { get; set; }

        [JsonProperty("stateLicNbr")]
        string StateLicNbr { get; set; }

        /// <summary>
        /// Unlike every other member here it has no JsonProperty attribute, so this interface gives
        /// it no JSON key.
        /// </summary>
        bool ServiceProviderSameAsBilling { get; set; }

    }
}
