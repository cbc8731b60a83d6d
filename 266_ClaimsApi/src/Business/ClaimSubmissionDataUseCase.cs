/*
 * Shows the claim data being submitted: each Execute builds a new presenter over the injected view
 * and passes it the JSON text unchanged.
 */
using ClaimsApi.Business_Interfaces;

namespace ClaimsApi.Business
{
    public class ClaimSubmissionDataUseCase
    {
        private readonly IClaimsSubmissionDataView claimSubmissionDataView;

        public ClaimSubmissionDataUseCase(IClaimsSubmissionDataView claimSubmissionDataView)
        {
            this.claimSubmissionDataView = claimSubmissionDataView;
        }

        internal void Execute(string claimDataBeingSubmittedAsJson)
        {
            var presenter = new ClaimsSubmissionDataPresenter(claimSubmissionDataView);
            presenter.View(claimDataBeingSubmittedAsJson);
        }
    }
}
