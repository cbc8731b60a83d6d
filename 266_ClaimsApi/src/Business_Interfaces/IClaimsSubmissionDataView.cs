/*
 * Declares the view contract that displays a claims submission data model.
 */
using ClaimsApi.Business;
using ClaimsApi.Dao_Interfaces;

namespace ClaimsApi.Business_Interfaces
{
    public interface IClaimsSubmissionDataView
    {
        void View(ClaimsSubmissionDataViewModel claimsSubmissionDataViewModel);
    }
}
