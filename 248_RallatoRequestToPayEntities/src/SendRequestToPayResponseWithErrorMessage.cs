using Brivino.Core.Entities;

namespace Rallato.RequestToPay.Entities
{
    /// <summary>
    /// Pairs the result enum with a message that can be shown when the send fails.
    /// </summary>
    public class SendRequestToPayResponseWithErrorMessage
    {
        /// <summary>
        /// The global prefix points to the enum in the RequestToPay.Entities namespace, not to
        /// anything under Rallato.
        /// </summary>
        public global::RequestToPay.Entities.SendRequestToPayResponse Response { get; }
        public MessageDetails ErrorMessage { get; }

        public SendRequestToPayResponseWithErrorMessage(global::RequestToPay.Entities.SendRequestToPayResponse response, MessageDetails errorMessage)
        {
            Response = response;
            ErrorMessage = errorMessage;
        }
    }
}
