using Brivino.Gui.Mvvm;

namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    /// <summary>
    /// The dialog that confirms and processes payment agreements with saved cards.
    /// </summary>
    public interface IShowCreditCardPaymentAgreementsToProcessView : IView<ShowCreditCardPaymentsAgreementsToProcessViewModel>
    {
    }
}
