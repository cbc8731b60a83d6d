/*
 * Holds one claim's id, status, dates, sent-status enum and payment flags for JSON exchange. The
 * wire name for ClaimId is "clamid" as written. The last four properties carry no JsonProperty
 * attribute, so they keep the default naming.
 */
using ClaimsApi.Dto_Interfaces;
using Rallato.Common.Claims;
using Newtonsoft.Json;
using System;

namespace ClaimsApi.Dto.ClaimStatus
{
    public class ClaimInfoDto : IClaimInfoDto
    {
        [JsonProperty("clamid")]
        public int ClaimId { get; set; }
        [JsonProperty("status")]
        public int Status { get; set; }
        [JsonProperty("dateofclaim")]
        public DateTime DateOfClaim { get; set; }
        [JsonProperty("datesent")]
        public DateTime DateSent { get; set; }
        [JsonProperty("sentclaimstatus")]
        public EClaimSentStatus SentClaimStatus { get; set; }
        [JsonProperty("partialpaidflag")]
        public bool PartialPaidFlag { get; set; }
        public bool ClaimHasPayment { get; set; }
        public bool IsHistory { get; set; }
        public DateTime DateOfNewestProc { get; set; }
        public bool Successful { get; set; }
    }
}
