/*
 * Contract for presenting an error from a title and a message.
 */
namespace Pelnero.BillingStatements.ErrorMessage
{
    public interface IErrorMessagePresenter
    {
        void ShowError(string title, string message);
    }
}
