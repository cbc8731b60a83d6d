/*
 * Shows the user how many payment agreements are currently due.
 */
namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    public interface INotificationOfDuePaymentAgreementsPresenter
    {
        void Show(int numberOfDuePaymentAgreements);
    }
}
