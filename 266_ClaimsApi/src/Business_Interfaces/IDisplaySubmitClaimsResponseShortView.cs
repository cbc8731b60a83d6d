/*
 * Declares a view contract that shows the short form of a submit-claims response.
 */
using ClaimsApi.Business;
using ClaimsApi.Dao_Interfaces;

namespace ClaimsApi.Business_Interfaces
{
    public interface IDisplaySubmitClaimsResponseShortView
    {
        void Show(DisplaySubmitClaimsResponseViewModel viewModel);
    }
}
