/*
 * Describes one provider under JSON wire names, with two contact blocks, an address and an entity
 * as nested objects created in the constructor. Several wire names differ from the property names;
 * for example "npiNbr" maps to NPI and "taxIdNbr" maps to TIN. CopyTo fills an existing
 * ProviderDto: strings and flags are assigned, and the four nested objects are filled through
 * their own CopyTo methods. ServiceLinesItemDto uses it to copy a line's rendering provider.
 */
using ClaimsApi.Interface;
using Rallato.Common.Claims;
using Rallato.Persist.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class ProviderDto : IProviderDto
    {
        /// <summary>
        /// IsPrimaryProvider has no JsonProperty attribute, unlike the wire fields below it.
        /// </summary>
        public bool IsPrimaryProvider { get; set; }
        [JsonProperty("bcProvNbr")]
        public string BlueCrossProvNbr { get; set; }
        [JsonProperty("bsProvNbr")]
        public string BlueShieldProvNbr { get; set; }
        [JsonProperty("contactInformation1")]
        public ContactInformationDto ContactInformation1 { get; set; }
        [JsonProperty("contactInformation2")]
        public ContactInformationDto ContactInformation2 { get; set; }
        [JsonProperty("employerIdNbr")]
        public string EmployerIdNbr { get; set; }
        [JsonProperty("identifierCd")]
        public string IdentifierCd { get; set; }
        [JsonProperty("locationNbr")]
        public string LocationNbr { get; set; }
        [JsonProperty("medicaidProvNbr")]
        public string MedicaidProvNbr { get; set; }
        [JsonProperty("medicareProvNbr")]
        public string MedicareProvNbr { get; set; }
        [JsonProperty("npiNbr")]
        public string NPI { get; set; }
        [JsonProperty("provCommNbr")]
        public string ProvCommercialNbr { get; set; }
        /// <summary>
        /// The wire name "provSiteNbr" maps to PelneroProvId, so renaming the property does not
        /// change the JSON.
        /// </summary>
        [JsonProperty("provSiteNbr")]
        public string PelneroProvId { get; set; }
        [JsonProperty("providerAddress")]
        public AddressDto ProviderAddress { get; set; }
        [JsonProperty("providerEntity")]
        public EntityInfoDto ProviderEntity { get; set; }
        [JsonProperty("socSecNbr")]
        public string SocSecNbr { get; set; }
        [JsonProperty("specialtyCd")]
        public string SpecialtyCd { get; set; }
        [JsonProperty("specialtyTypeCd")]
        public string SpecialtyTypeCd { get; set; }
        [JsonProperty("stateLicNbr")]
        public string StateLicNbr { get; set; }
        [JsonProperty("taxIdNbr")]
        public string TIN { get; set; }
        [JsonProperty("upin")]
        public string Upin { get; set; }
        /// <summary>
        /// FeeSchedule has no JsonProperty attribute, and CopyTo does not assign it, so a copy
        /// target keeps whatever fee schedule it already had.
        /// </summary>
        public int FeeSchedule { get; set; }

        /// <summary>
        /// All four nested objects are created here, so CopyTo can write into the target's
        /// instances without checking them for null.
        /// </summary>
        public ProviderDto()
        {
            this.ContactInformation1 = new ContactInformationDto();
            this.ContactInformation2 = new ContactInformationDto();
            this.ProviderAddress = new AddressDto();
            this.ProviderEntity = new EntityInfoDto();
        }

        /// <summary>
        /// The target must be non-null and its four nested objects must exist, and this provider's
        /// must exist too, because both sides are dereferenced. Fields are overwritten in place;
        /// FeeSchedule is the one property left untouched.
        /// </summary>
        internal void CopyTo(ProviderDto copyToRenderingProvider)
        {
            copyToRenderingProvider.IsPrimaryProvider = this.IsPrimaryProvider;
            copyToRenderingProvider.BlueCrossProvNbr = this.BlueCrossProvNbr;
            copyToRenderingProvider.BlueShieldProvNbr = this.BlueShieldProvNbr;
            // Contact blocks are filled field by field into the target's own instances, so the
            // source and the copy do not share them.
            this.ContactInformation1.CopyTo(copyToRenderingProvider.ContactInformation1);
            this.ContactInformation2.CopyTo(copyToRenderingProvider.ContactInformation2);
            copyToRenderingProvider.EmployerIdNbr = this.EmployerIdNbr;
            copyToRenderingProvider.IdentifierCd = this.IdentifierCd;
            copyToRenderingProvider.LocationNbr = this.LocationNbr;
            copyToRenderingProvider.MedicaidProvNbr = this.MedicaidProvNbr;
            copyToRenderingProvider.MedicareProvNbr = this.MedicareProvNbr;
            copyToRenderingProvider.NPI = this.NPI;
            copyToRenderingProvider.ProvCommercialNbr = this.ProvCommercialNbr;
            copyToRenderingProvider.PelneroProvId = this.PelneroProvId;
            // The address and entity are filled into the target's existing objects, for the same
            // reason as the contact blocks above.
            this.ProviderAddress.CopyTo(copyToRenderingProvider.ProviderAddress);
            this.ProviderEntity.CopyTo(copyToRenderingProvider.ProviderEntity);
            copyToRenderingProvider.SocSecNbr = this.SocSecNbr;
            copyToRenderingProvider.SpecialtyCd = this.SpecialtyCd;
            copyToRenderingProvider.SpecialtyTypeCd = this.SpecialtyTypeCd;
            copyToRenderingProvider.StateLicNbr = this.StateLicNbr;
            copyToRenderingProvider.TIN = this.TIN;
            copyToRenderingProvider.Upin = this.Upin;
        }
    }
}
