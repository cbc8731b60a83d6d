using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage.Views
{
    /// <summary>
    /// A claim's deductible detail: the insurance plan window, opened on the claim (its view model
    /// has ClaimDetailView set and starts on the deductibles page).
    /// </summary>
    public class DeductibleClaimInfoForm : InsurancePlanInformationView, IClaimDeductibleView
    {
    }
}
