/*
 * Thin entry point that forwards a claim id to the comparison use case and returns its success
 * flag; a settable static Factory property is exposed for creating instances.
 */
using Brivino.Core;

namespace SubmitClaimsForComparison
{
    public class SubmitClaimsForComparisonController
    {
        private readonly PostClaimsForComparisonUseCase postClaimForComparisonUseCase;

        public SubmitClaimsForComparisonController(PostClaimsForComparisonUseCase useCase)
        {
            postClaimForComparisonUseCase = useCase;
        }

        public static IFactory<SubmitClaimsForComparisonController> Factory { get; set; }

        public bool ExecuteForComparison(int claimId)
        {
            return postClaimForComparisonUseCase.PostClaimForComparison(claimId);
        }
    }
}
