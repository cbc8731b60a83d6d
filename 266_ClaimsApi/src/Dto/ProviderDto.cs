/*
 * Describes a provider by address, contact details, identity, and tax, taxonomy and other
 * identifiers, with each nested object created in the constructor.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace ClaimsApi.Dto
{
    public class ProviderDto : IProviderDto
    {
        [JsonProperty("address")]
        public AddressDto Address { get; set; }
        [JsonProperty("contactInformation")]
        public ContactInformationDto ContactInformation { get; set; }
        [JsonProperty("npiTypeCd")]
        public string npiTypeCd { get; set; }
        [JsonProperty("providerInfo")]
        public EntityInfoDto ProviderInfo { get; set; }
        /// <summary>
        /// The tax id and its type code are separate strings; nothing here checks that they agree.
        /// </summary>
        [JsonProperty("taxIdentificationNbr")]
        public string TaxIdentificationNbr { get; set; }
        [JsonProperty("taxIdentificationTypeCd")]
        public string TaxIdentificationTypeCd { get; set; }
        [JsonProperty("taxonomyCode")]
        public string TaxonomyCode { get; set; }
        [JsonProperty("upinNbr")]
        public string UpinNbr { get; set; }

        // Need to allocate the following sub-classes in the Constructor for ClaimApiController
        // to populate them.
        //
        public ProviderDto()
        {
            // Each ProviderDto gets its own nested instances, so two providers never share an
            // address; the five string properties, npiTypeCd among them, still start null.
            Address = new AddressDto();
            ContactInformation = new ContactInformationDto();
            ProviderInfo = new EntityInfoDto();
        }
    }
}
