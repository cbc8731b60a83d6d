/*
 * Declares another subscriber's coverage on a claim. It holds adjustments, the payer, benefit and
 * release codes, the paid date, reference, authorisation and referral numbers, and three amounts.
 */
using ClaimsApi.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace ClaimsApi.Interface
{
    public interface IOtherSubscribersItemDto
    {
        [JsonProperty("adjustments")]
        List<AdjustmentsItemDto> Adjustments { get; set; }

        [JsonProperty("benefitsAssignedCd")]
        string BenefitsAssignedCd { get; set; }
 
        [JsonProperty("claimPaidDate")]
        string ClaimPaidDate { get; set; }
 
        [JsonProperty("informationReleaseCd")]
        string InformationReleaseCd { get; set; }
 
        /// <summary>
        /// The three amounts are nullable doubles, so an absent value stays null, and
        /// Newtonsoft.Json writes it as null unless its settings skip null values.
        /// </summary>
        [JsonProperty("nonCoveredChargeAmt")]
        double? NonCoveredChargeAmt { get; set; }
 
        [JsonProperty("originalReferenceNbr")]
        string OriginalReferenceNbr { get; set; }

        [JsonProperty("otherSubscriberPayer")]
        PayerDto OtherSubscriberPayer { get; set; }      
 
        [JsonProperty("payerPaidAmt")]
        double? PayerPaidAmt { get; set; }
 
        [JsonProperty("priorAuthNbr")]
        string PriorAuthNbr { get; set; }
        
        [JsonProperty("referralNbr")]
        string ReferralNbr { get; set; }
 
        [JsonProperty("remainingPatLiabilityAmt")]
        double? RemainingPatLiabilityAmt { get; set; }
    }
}
