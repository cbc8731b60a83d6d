/*
 * Declares the payer part of a claim: string codes and numbers, two separate nested addresses and
 * one nested entity block. Every member is bound to its JSON key by a Newtonsoft JsonProperty
 * attribute.
 */
using ClaimsApi.Dto;
using Newtonsoft.Json;

namespace ClaimsApi.Interface
{
    public interface IPayerDto
    {
        [JsonProperty("claimOfficeNbr")]
        string ClaimOfficeNbr { get; set; }

        [JsonProperty("filingIndCd")]
        string FilingIndCd { get; set; }

        [JsonProperty("grpNumber")]
        string GrpNumber { get; set; }

        [JsonProperty("grpPlanName")]
        string GrpPlanName { get; set; }

        [JsonProperty("insuranceTypeCd")]
        string InsuranceTypeCd { get; set; }

        /// <summary>
        /// Uses the same JSON key as the patient's memberIdNbr but sits on the payer object, so the
        /// two values are set and stored apart.
        /// </summary>
        [JsonProperty("memberIdNbr")]
        string MemberIdNbr { get; set; }

        [JsonProperty("naicCd")]
        string NaicCd { get; set; }

        [JsonProperty("payerAddress")]
        AddressDto PayerAddress { get; set; }

        [JsonProperty("payerId")]
        string PayerId { get; set; }

        [JsonProperty("payerName")]
        string PayerName { get; set; }

        [JsonProperty("payerRespCd")]
        string PayerRespCd { get; set; }

        [JsonProperty("relationshipCd")]
        string RelationshipCd { get; set; }

        /// <summary>
        /// Kept apart from PayerAddress under its own key, so the subscriber's address and the
        /// payer's address are filled and serialized independently.
        /// </summary>
        [JsonProperty("subscriberAddress")]
        AddressDto SubscriberAddress { get; set; }

        [JsonProperty("subscriberEntityInfo")]
        EntityInfoDto SubscriberEntityInfo { get; set; }

        [JsonProperty("taxIdNbr")]
        string TaxIdNbr { get; set; }
    }
}
