/*
 * Declares one provider's identifiers, two contact slots, address and entity details, each bound
 * to a JSON key by a Newtonsoft JsonProperty attribute. Several C# names differ from their keys;
 * for example, NPI is written as npiNbr and TIN as taxIdNbr. To match a property to serialized
 * output, read its attribute, not its property name.
 */
using ClaimsApi.Dto;
using Newtonsoft.Json;

namespace ClaimsApi.Interface
{
    public interface IProviderDto
    {
        /// <summary>
        /// The only member here with no JsonProperty attribute, so this interface gives it no JSON
        /// key.
        /// </summary>
        bool IsPrimaryProvider { get; set; }

        [JsonProperty("bcProvNbr")]
        string BlueCrossProvNbr { get; set; }

        [JsonProperty("bsProvNbr")]
        string BlueShieldProvNbr { get; set; }

        /// <summary>
        /// Two fixed contact slots with separate keys and no list, so a third contact has no place
        /// in this shape.
        /// </summary>
        [JsonProperty("contactInformation1")]
        ContactInformationDto ContactInformation1 { get; set; }

        [JsonProperty("contactInformation2")]
        ContactInformationDto ContactInformation2 { get; set; }

        [JsonProperty("employerIdNbr")]
        string EmployerIdNbr { get; set; }

        [JsonProperty("identifierCd")]
        string IdentifierCd { get; set; }

        [JsonProperty("locationNbr")]
        string LocationNbr { get; set; }

        [JsonProperty("medicaidProvNbr")]
        string MedicaidProvNbr { get; set; }

        [JsonProperty("medicareProvNbr")]
        string MedicareProvNbr { get; set; }

        [JsonProperty("npiNbr")]
        string NPI { get; set; }

        [JsonProperty("provCommNbr")]
        string ProvCommercialNbr { get; set; }

        /// <summary>
        /// Renaming this property leaves the JSON key provSiteNbr unchanged; only editing the
        /// attribute changes what is written.
        /// </summary>
        [JsonProperty("provSiteNbr")]
        string PelneroProvId { get; set; }

        [JsonProperty("providerAddress")]
        AddressDto ProviderAddress { get; set; }

        [JsonProperty("providerEntity")]
        EntityInfoDto ProviderEntity { get; set; }

        [JsonProperty("socSecNbr")]
        string SocSecNbr { get; set; }

        [JsonProperty("specialtyCd")]
        string SpecialtyCd { get; set; }

        [JsonProperty("specialtyTypeCd")]
        string SpecialtyTypeCd { get; set; }

        [JsonProperty("stateLicNbr")]
        string StateLicNbr { get; set; }

        [JsonProperty("taxIdNbr")]
        string TIN { get; set; }

        [JsonProperty("upin")]
        string Upin { get; set; }
    }
}
