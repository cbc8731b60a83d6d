/*
 * Declares the view contract that shows the pre-submission claims model.
 */
using ClaimsApi.Business;
using ClaimsApi.Dao_Interfaces;

namespace ClaimsApi.Business_Interfaces
{
    public interface IPreSubmissionView
    {
        void View(PreSubmissionClaimsViewModel viewModel);
    }
}
