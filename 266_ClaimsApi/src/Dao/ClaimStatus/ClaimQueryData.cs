/*
 * Holds one row of a claim query, with each property filled from the result column named in its
 * ColumnMapping attribute; the sent status arrives typed as EClaimSentStatus and the partial-paid
 * indicator as a bool.
 */
using System;
using Rallato.Common.Claims;
using Rallato.Persist;

namespace ClaimsApi.Dao.ClaimStatus
{
    public class ClaimQueryData
    {
        [ColumnMapping("ClaimId")]
        public int ClaimId { get; set; }
        [ColumnMapping("Status")]
        public int Status { get; set; }
        [ColumnMapping("DateOfClaim")]
        public DateTime DateOfClaim { get; set; }
        [ColumnMapping("DateSent")]
        public DateTime DateSent { get; set; }
        [ColumnMapping("SentClaimStatus")]
        public EClaimSentStatus SentClaimStatus { get; set; }
        [ColumnMapping("PartialPaidFlag")]
        public bool PartialPaidFlag { get; set; }
    }
}
