/*
 * Turns a submission response into the short view's model and shows it. Success and error differ
 * only in the image kind and in whether the error lines are carried over.
 */
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto;

namespace ClaimsApi.Business
{
    public class DisplaySubmitClaimResultShortPresenter
    {
        private readonly IDisplaySubmitClaimsResponseShortView view;

        public DisplaySubmitClaimResultShortPresenter(IDisplaySubmitClaimsResponseShortView view)
        {
            this.view = view;
        }

        public void ShowSuccessResponse(SubmitClaimsResponseDto model)
        {
            // ErrorMessages stays unset on success, so the view gets no error list even if the
            // response had one.
            var viewModel = new DisplaySubmitClaimsResponseViewModel
            {
                Message = model.Message,
                Action = model.Action,
                ImageType = ImageType.Success
            };
            view.Show(viewModel);
        }

        public void ShowErrorResponse(SubmitClaimsResponseDto model)
        {
            var viewModel = new DisplaySubmitClaimsResponseViewModel
            {
                Message = model.Message,
                Action = model.Action,
                ErrorMessages = model.Errors,
                ImageType = ImageType.Error
            };
            view.Show(viewModel);
        }
    }
}
