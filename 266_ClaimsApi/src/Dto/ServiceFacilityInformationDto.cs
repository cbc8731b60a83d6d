/*
 * Describes a service facility: its numbers, NPI, tax id, state licence, a nested address and a
 * nested entity under JSON wire names. The constructor creates both nested objects so they are
 * never null on a fresh instance. ServiceProviderSameAsBilling carries no JsonProperty attribute.
 */
using ClaimsApi.Interface;
using Newtonsoft.Json;

namespace ClaimsApi.Dto
{
    public class ServiceFacilityInformationDto : IServiceFacilityInformationDto
    {
        [JsonProperty("commercialNbr")]
        public string CommercialNbr { get; set; }
        [JsonProperty("locationNbr")]
        public string LocationNbr { get; set; }
        [JsonProperty("serviceFacilityAddress")]
        public AddressDto ServiceFacilityAddress { get; set; }
        [JsonProperty("serviceFacilityEntityInfo")]
        public EntityInfoDto ServiceFacilityEntityInfo { get; set; }
        [JsonProperty("serviceFacilityNPI")]
        public string ServiceFacilityNPI { get; set; }
        [JsonProperty("serviceFacilityTaxIdNbr")]
        public string ServiceFacilityTaxIdNbr { get; set; }
        [JsonProperty("stateLicNbr")]
        public string StateLicNbr { get; set; }
        public bool ServiceProviderSameAsBilling { get; set; }

        public ServiceFacilityInformationDto()
        {
            this.ServiceFacilityAddress = new AddressDto();
            this.ServiceFacilityEntityInfo = new EntityInfoDto();
        }
    }
}
