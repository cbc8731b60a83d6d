/*
 * Pairs a claim with its validation state, a note on that state, and whether the claim should be
 * sent.
 */
using ClaimsApi.Interfaces;
using Rallato.Common.Claims;

namespace ClaimsApi.Dto
{
    public class ValidatedClaim
    {
        public IPelneroClaimDto Claim { get; set; }

        public bool SendClaim { get; set; }

        public ValidationState ValidationStatus { get; set; }

        public string ValidationStatusNote { get; set; }
    }
}
