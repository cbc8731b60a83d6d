/*
 * Builds a new view model from the guarantor list and the loaded settings on each call and shows
 * it. The view is also handed to the view model so it can move focus and close itself.
 */
namespace Pelnero.BillingStatements.Generate
{
    public class GenerateBillingStatementPresenter : IGenerateBillingStatementPresenter
    {
        private readonly IBillingStatementSubmissionView _view;

        public GenerateBillingStatementPresenter(IBillingStatementSubmissionView view)
        {
            _view = view;
        }

        public void Present(GenerateBillingStatementsGuarantorListRequest guarantorListRequest, GenerateBillingStatementsRequest request)
        {
            var viewModel = new GenerateBillingStatementViewModel(guarantorListRequest, request, _view);
            _view.View(viewModel);
        }
    }
}
