/*
 * Shows a claim's deductible detail, in edit or view mode, by passing the claim id and mode
 * straight to the injected presenter. Any exception thrown while showing it is caught and reported
 * in a message box instead of propagating to the caller.
 */
using System;
using  InsuranceCoverage.Interfaces;
using InsuranceCoverage.Presenters;


namespace InsuranceCoverage.UseCases
{
    public class ClaimDeductibleDetailUseCase
    {
        private readonly IClaimDeductiblePresenter deductiblePresenter;

        public ClaimDeductibleDetailUseCase(IClaimDeductiblePresenter deductiblePresenter)
        {
            this.deductiblePresenter = deductiblePresenter;
        }

        public void Execute(int claimId,bool editMode)
        {
            try
            {
                deductiblePresenter.ShowClaimDeductibleDetail(claimId,editMode);
            }
            catch (Exception e)
            {
                DisplayMessageBoxPresenter.Factory.Make().Display("A error occurred displaying Claim information: " + e.Message);
            }
        }
    }
}
