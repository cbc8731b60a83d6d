using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// The electronic statements notification, shown modal by its use case.
    /// </summary>
    public interface INotificationView : IView<NotificationViewModel>
    {
    }
}
