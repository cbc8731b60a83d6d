namespace Rallato.RequestToPay.Entities
{
    /// <summary>
    /// The window that confirms a payment request was sent by text (055's
    /// PaymentRequestSentConfirmationWindow), shown modal with the send view model.
    /// </summary>
    public interface IPaymentRequestSentConfirmationWindow
    {
        void View(object vm);
    }
}
