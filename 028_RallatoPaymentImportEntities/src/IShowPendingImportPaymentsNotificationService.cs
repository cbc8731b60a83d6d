/*
 * Contract for deciding whether to show a pending import payments notification, giving a count and
 * opening the import dialog.
 */
namespace Rallato.PaymentImport.Entities
{
    public interface IShowPendingImportPaymentsNotificationService
    {
        bool ShowNotificationToday { get; set; }
        int Count();
        bool IsThereAnOverrideToSuppressNotificationsOnThisWorkstation { get; }

        void LaunchImportPaymentDialog();
    }
}
