using Brivino.Gui.Mvvm;

namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    /// <summary>
    /// The due-agreements alert, shown modeless by its presenter.
    /// </summary>
    public interface INotificationOfDuePaymentAgreementsView : IView<NotificationOfDuePaymentAgreementsViewModel>
    {
    }
}
