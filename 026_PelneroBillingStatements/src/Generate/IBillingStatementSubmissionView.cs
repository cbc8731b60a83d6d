/*
 * View contract for the statement submission screen: shows a view model, closes, and moves focus
 * to batch, print or electronic.
 */
namespace Pelnero.BillingStatements.Generate
{
    public interface IBillingStatementSubmissionView
    {
        void View(GenerateBillingStatementViewModel vm);

        void CloseView();
        void FocusOnBatch();
        void FocusOnPrint();
        void FocusOnElectronically();
    }
}
