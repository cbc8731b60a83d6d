/*
 * Shows claim deductible detail for a claim id, with an edit-mode flag.
 */
namespace InsuranceCoverage.Interfaces
{
    public interface IClaimDeductiblePresenter
    {
        void ShowClaimDeductibleDetail(int claimId, bool editMode);
    }
}
