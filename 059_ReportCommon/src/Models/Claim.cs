/*
 * Pairs a claim's numeric Id with its EClaimStatus value.
 */
using Rallato.Common.Claims;

namespace Report.Common.Models
{
    public class Claim
    {
        public int Id { get; set; }
        public EClaimStatus Status { get; set; }
    }
}
