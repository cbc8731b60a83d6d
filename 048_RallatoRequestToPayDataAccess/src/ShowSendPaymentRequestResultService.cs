/*
 * Shows the outcome of sending a payment request. Execute opens the confirmation window with the
 * given view model on Success and passes the error details to the message presenter in every other
 * case. Both UI pieces are injected through the constructor, and a settable static Factory is
 * exposed for building the service.
 */
namespace Rallato.RequestToPay.DataAccess
{
    using System;
    using Rallato.RequestToPay.Entities;
    using Brivino.Core;
    using Brivino.Core.Entities;
    using global::RequestToPay.Entities;

    public class ShowSendPaymentRequestResultService
    {
        // -------------------- Private Fields ------------------
        #region Private Fields
        // ------------------------------------------------------
        private readonly IPaymentRequestSentConfirmationWindow _paymentRequestSentConfirmationWindow;
        private readonly IMessagePresenter _messagePresenter;
        // ------------------------------------------------------
        #endregion // Private Fields

        public static IFactory<ShowSendPaymentRequestResultService> Factory { get; set; }

        public ShowSendPaymentRequestResultService(IPaymentRequestSentConfirmationWindow paymentRequestSentConfirmationWindow, IMessagePresenter messagePresenter)
        {
            _paymentRequestSentConfirmationWindow = paymentRequestSentConfirmationWindow;
            _messagePresenter = messagePresenter;
        }
        public void Execute(Object vm, SendRequestToPayResponse response, MessageDetails errorDetails)
        {
            // Any response other than Success, including values added to the enum later, falls to
            // the error branch.
            if (response == SendRequestToPayResponse.Success)
            {
                // errorDetails is ignored on success, so callers may pass null there; vm is passed
                // through untouched and unchecked.
                _paymentRequestSentConfirmationWindow.View(vm);
            }
            else
            {
                // On failure vm is unused and errorDetails goes to the presenter exactly as
                // received.
                _messagePresenter.DisplayErrorMessage(errorDetails);
            }
        }
    }
}
