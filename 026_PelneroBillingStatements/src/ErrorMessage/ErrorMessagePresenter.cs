/*
 * Shows a billing-statement error dialog. Each ShowError call builds a fresh view model, fills it
 * with the caller's title and detail text plus fixed explanatory wording, and hands it to the
 * injected dialog view.
 */
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.ErrorMessage
{
    public class ErrorMessagePresenter: IErrorMessagePresenter
    {
        private readonly IBillingStatementErrorDialogView dialogView;

        public ErrorMessagePresenter(IBillingStatementErrorDialogView dialogView)
        {
            this.dialogView = dialogView;
        }

        public void ShowError(string title, string message)
        {
            var viewModel = new BillingStatementErrorViewModel(dialogView);

            viewModel.Title = title;
            // Message and ActionStep are always fixed text. The caller's message goes only into
            // ErrorMessage.
            viewModel.Message = "One or more issues with the statement(s) were discovered during the electronic submission process.";
            viewModel.ActionStep = "Please review the issues listed below and correct them, as applicable. Once they have been corrected, you will need to generate a new statement or batch of statements and then choose the appropriate option to send them electronically.";
            viewModel.ErrorMessage = message;
            dialogView.View(viewModel);
        }

    }
}
