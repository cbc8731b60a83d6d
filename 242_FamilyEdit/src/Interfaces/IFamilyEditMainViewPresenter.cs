/*
 * Sets the contract for the main presenter: launch, set the unit of work, and a flag for showing
 * the new family on exit.
 */
using FamilyEdit.Data;

namespace FamilyEdit.Interfaces
{
    public interface IFamilyEditMainViewPresenter
    {
        void Launch();
        bool ShowNewFamilyOnExit { get; set; }
        void SetUnitOfWork(IFamilyEditUnitOfWork UnitOfWork);
    }
}
