/*
 * Describes an insurance payer and its subscriber under JSON wire names. The payer address,
 * subscriber address and subscriber entity are nested objects created by the constructor. CopyTo
 * fills another PayerDto field by field: strings are assigned directly, and the three nested
 * objects are filled through their own CopyTo methods. The target keeps its own nested instances,
 * so the two payers never share them.
 */
using Rallato.Persist.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class PayerDto : Interface.IPayerDto
    {
        [JsonProperty("claimOfficeNbr")]
        public string ClaimOfficeNbr { get; set; }
        [JsonProperty("filingIndCd")]
        public string FilingIndCd { get; set; }
        [JsonProperty("grpNumber")]
        public string GrpNumber { get; set; }
        [JsonProperty("grpPlanName")]
        public string GrpPlanName { get; set; }
        [JsonProperty("insuranceTypeCd")]
        public string InsuranceTypeCd { get; set; }
        [JsonProperty("memberIdNbr")]
        public string MemberIdNbr { get; set; }
        /// <summary>
        /// NAIC code
        /// </summary>
        [JsonProperty("naicCd")]
        public string NaicCd { get; set; }
        [JsonProperty("payerAddress")]
        public AddressDto PayerAddress { get; set; }
        [JsonProperty("payerId")]
        public string PayerId { get; set; }
        [JsonProperty("payerName")]
        public string PayerName { get; set; }
        [JsonProperty("payerRespCd")]
        public string PayerRespCd { get; set; }
        [JsonProperty("relationshipCd")]
        public string RelationshipCd { get; set; }
        [JsonProperty("subscriberAddress")]
        public AddressDto SubscriberAddress { get; set; }
        [JsonProperty("subscriberEntityInfo")]
        public EntityInfoDto SubscriberEntityInfo { get; set; }
        [JsonProperty("taxIdNbr")]
        public string TaxIdNbr { get; set; }

        /// <summary>
        /// The nested objects are created up front, so CopyTo and any caller can fill their fields
        /// without a null check. A freshly built payer serializes them as objects rather than null.
        /// </summary>
        public PayerDto() 
        {
            this.PayerAddress = new AddressDto();
            this.SubscriberAddress = new AddressDto();
            this.SubscriberEntityInfo = new EntityInfoDto();
        }

        /// <summary>
        /// The target's PayerAddress, SubscriberAddress and SubscriberEntityInfo must be non-null,
        /// and so must this payer's, because the nested CopyTo calls dereference both sides. The
        /// constructor guarantees this unless someone sets one of them to null later.
        /// </summary>
        internal void CopyTo(PayerDto otherPayerCopy)
        {
            otherPayerCopy.ClaimOfficeNbr = this.ClaimOfficeNbr;
            otherPayerCopy.FilingIndCd = this.FilingIndCd;
            otherPayerCopy.GrpNumber = this.GrpNumber;
            otherPayerCopy.GrpPlanName = this.GrpPlanName;
            otherPayerCopy.InsuranceTypeCd = this.InsuranceTypeCd;
            otherPayerCopy.MemberIdNbr = this.MemberIdNbr;
            otherPayerCopy.NaicCd = this.NaicCd;

            // The address is copied into the target's existing AddressDto rather than assigned, so
            // later edits to one payer's address do not show up in the other.
            this.PayerAddress.CopyTo(otherPayerCopy.PayerAddress);

            otherPayerCopy.PayerId = this.PayerId;
            otherPayerCopy.PayerName = this.PayerName;
            otherPayerCopy.PayerRespCd = this.PayerRespCd;
            otherPayerCopy.RelationshipCd = this.RelationshipCd;

            this.SubscriberAddress.CopyTo(otherPayerCopy.SubscriberAddress);
            this.SubscriberEntityInfo.CopyTo(otherPayerCopy.SubscriberEntityInfo);

            otherPayerCopy.TaxIdNbr = this.TaxIdNbr;
        }
    }
}
