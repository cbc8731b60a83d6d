using Brivino.Gui.Mvvm;

namespace Rallato.RequestToPay
{
    /// <summary>
    /// The send-by-text dialog (055's SendPaymentRequestByTextWindow).
    /// </summary>
    public interface ISendPaymentRequestByTextWindow : IView<SendPaymentRequestByTextViewModel>
    {
    }
}
