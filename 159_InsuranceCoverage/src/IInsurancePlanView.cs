using Brivino.Gui.Mvvm;

namespace InsuranceCoverage
{
    /// <summary>
    /// The insurance plan window (plan detail, deductibles, exceptions, coverages, notes, payment table).
    /// </summary>
    public interface IInsurancePlanView : IView<IDentalInsuranceBenefitViewModel>
    {
    }

    /// <summary>
    /// The window that shows a claim's deductibles and maximums.
    /// </summary>
    public interface IClaimDeductibleView : IView<IDentalInsuranceBenefitViewModel>
    {
    }

    /// <summary>
    /// The editor of a default (standard) coverage table.
    /// </summary>
    public interface IDefaultCoverageTableView : IView<Interfaces.ICoverageTableViewModel>
    {
    }

    /// <summary>
    /// The editor of a carrier's participating providers.
    /// </summary>
    public interface IParticipatingProviderView : IView<ViewModels.ParticipatingProviderViewModel>
    {
    }
}
