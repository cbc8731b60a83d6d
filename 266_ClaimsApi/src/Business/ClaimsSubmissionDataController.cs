/*
 * Passes submission data unchanged to the use case supplied at construction, so any handling of
 * null or malformed data rests with that use case.
 */
using Brivino.Core;

namespace ClaimsApi.Business
{
    public class ClaimsSubmissionDataController
    {
        /// <summary>
        /// Static and settable by any caller; nothing in this class reads it.
        /// </summary>
        public static IFactory<ClaimsSubmissionDataController> Factory { get; set;}
        private readonly ClaimSubmissionDataUseCase claimSubmissionDataUseCase;

        public ClaimsSubmissionDataController(ClaimSubmissionDataUseCase claimSubmissionDataUseCase)
        {
            this.claimSubmissionDataUseCase = claimSubmissionDataUseCase;
        }

        public void Execute(string submissionData)
        {
            claimSubmissionDataUseCase.Execute(submissionData);
        }
    }
}
