/*
 * Declares a presenter that shows the number of queued imported payments.
 */
namespace Rallato.PaymentImport.Notification
{
    public interface IPendingImportPaymentsPresenter
    {
        void Show(int numberOfQueuedImportPayments);
    }
}
