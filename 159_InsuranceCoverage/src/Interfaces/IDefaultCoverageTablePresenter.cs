/*
 * Opens the default coverage table editor for the given id.
 */
namespace InsuranceCoverage.Interfaces
{
    public interface IDefaultCoverageTablePresenter
    {
        void ShowDefaultCoverageTableEditor(int claimId);
    }
}
