/*
 * Passes each call unchanged to the PostClaimUseCase given at construction and returns its result,
 * adding no checks or state of its own.
 */
using ClaimsApi.Interface;
using ClaimsApi.Dto;
using Brivino.Core;
using System.Collections.Generic;

namespace ClaimsApi.Business
{
    public class PostClaimsController
    {
        private readonly PostClaimUseCase postClaimsUseCase;

        /// <summary>
        /// A settable static factory for this type; nothing in this class reads it.
        /// </summary>
        public static IFactory<PostClaimsController> Factory { get; set; }

        public PostClaimsController(PostClaimUseCase useCase)
        {
            this.postClaimsUseCase = useCase;
        }

        public bool Execute(int claimTypeSelection)
        {
            return postClaimsUseCase.PostClaims(claimTypeSelection);
        }

        public ClaimApiDto GetClaimJson(List<IClaimAndAttachmentId> _claimAndAttachmentIds)
        {
            return postClaimsUseCase.GetClaimJson(_claimAndAttachmentIds);
        }
        
        /// <summary>
        /// Internal, so only code in the same assembly can call it; the use case's result is
        /// returned as is.
        /// </summary>
        internal bool ValidateAndSaveClaims(List<ValidatePelneroClaim> claims)
        {
            return postClaimsUseCase.ValidateAndSaveClaims(claims);
        }
    }
}
