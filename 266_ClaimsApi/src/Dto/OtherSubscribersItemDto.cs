/*
 * Describes one other coverage on a claim: its payer, a list of adjustments, paid and liability
 * amounts and reference numbers. The constructor creates the adjustment list and the payer so a
 * new instance can be filled field by field, and CopyTo relies on the target having both. Amounts
 * are nullable doubles, so an unset amount stays null rather than reading as zero.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ClaimsApi.Dto
{
    public class OtherSubscribersItemDto : IOtherSubscribersItemDto
    {
        [JsonProperty("adjustments")]
        public List<AdjustmentsItemDto> Adjustments { get; set; }
        [JsonProperty("benefitsAssignedCd")]
        public string BenefitsAssignedCd { get; set; }
        [JsonProperty("claimPaidDate")]
        public string ClaimPaidDate { get; set; }
        [JsonProperty("informationReleaseCd")]
        public string InformationReleaseCd { get; set; }
        [JsonProperty("nonCoveredChargeAmt")]
        public double? NonCoveredChargeAmt { get; set; }
        [JsonProperty("originalReferenceNbr")]
        public string OriginalReferenceNbr { get; set; }
        [JsonProperty("otherSubscriberPayer")]
        public PayerDto OtherSubscriberPayer { get; set; }
        [JsonProperty("payerPaidAmt")]
        public double? PayerPaidAmt { get; set; }
        [JsonProperty("priorAuthNbr")]
        public string PriorAuthNbr { get; set; }
        [JsonProperty("referralNbr")]
        public string ReferralNbr { get; set; }
        [JsonProperty("remainingPatLiabilityAmt")]
        public double? RemainingPatLiabilityAmt { get; set; }

        // Need to allocate the following sub-classes in the Constructor for ClaimApiController
        // to populate them.
        //
        public OtherSubscribersItemDto()
        {
            Adjustments = new List<AdjustmentsItemDto>();
            OtherSubscriberPayer = new PayerDto();
        }

        /// <summary>
        /// Adjustments are appended rather than replaced: items already in the target's list stay,
        /// and calling CopyTo twice leaves each adjustment in it twice. The AdjustmentsItemDto
        /// objects themselves are shared, so editing one through either list shows in both.
        /// </summary>
        public void CopyTo(OtherSubscribersItemDto subscriberCopy)
        {
            // Note: Using List.AddRange() so that subscriberCopy receives the list members
            // and not the list ref itself.
            //
            subscriberCopy.Adjustments.AddRange(this.Adjustments);
            subscriberCopy.BenefitsAssignedCd = this.BenefitsAssignedCd;
            subscriberCopy.ClaimPaidDate = this.ClaimPaidDate;
            subscriberCopy.InformationReleaseCd = this.InformationReleaseCd;
            subscriberCopy.NonCoveredChargeAmt = this.NonCoveredChargeAmt;
            subscriberCopy.OriginalReferenceNbr = this.OriginalReferenceNbr;
            // Delegates to PayerDto.CopyTo, writing into the target's existing payer object, which
            // must be non-null.
            this.OtherSubscriberPayer.CopyTo(subscriberCopy.OtherSubscriberPayer);
            subscriberCopy.PayerPaidAmt = this.PayerPaidAmt;
            subscriberCopy.PriorAuthNbr = this.PriorAuthNbr;
            subscriberCopy.ReferralNbr = this.ReferralNbr;
            subscriberCopy.RemainingPatLiabilityAmt = this.RemainingPatLiabilityAmt;
        }
    }
}
