/*
 * Presenter for a multi-status display; Add returns an int, and Increment takes an int key.
 */
namespace Pelnero.BillingStatements.Submission
{
    public interface IMultiStatusPresenter
    {
        void Show();
        void Increment(int key);
        void Close();
        void Initialize();
        int Add(string status, int total);
    }
}
