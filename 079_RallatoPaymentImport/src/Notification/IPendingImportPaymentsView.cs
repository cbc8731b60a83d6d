using Brivino.Gui.Mvvm;

namespace Rallato.PaymentImport.Notification
{
    /// <summary>The pending import payments notice (097's NotificationPendingImportPaymentsView).</summary>
    public interface IPendingImportPaymentsView : IView<PendingImportPaymentsViewModel>
    {
    }
}
