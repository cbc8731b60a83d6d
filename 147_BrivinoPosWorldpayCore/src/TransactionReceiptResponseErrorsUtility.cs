/*
 * Builds the fixed error responses used by the payment flows: either a TransactionReceiptResponse
 * with ResultType Error, or a bare MessageDetails with a title, a message and usually an action
 * step. Apart from product and support values, which are read from BrivinoProductFactory on each
 * call, the text is fixed, and nothing is cached between calls.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Void;

namespace Brivino.Pos.Worldpay.Core
{
    /// <summary>
    /// Builds the standard error responses. Every title is the application name taken from
    /// BrivinoProductFactory.
    /// </summary>
    public static class TransactionReceiptResponseErrorsUtility
    {
        /// <summary>
        /// Returned when settings cannot be loaded; it reuses SettingsErrorMessageDetails so the
        /// wording matches wherever only the details are needed.
        /// </summary>
        public static TransactionReceiptResponse SettingsErrorMessage()
        {
            return new TransactionReceiptResponse
            {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = SettingsErrorMessageDetails()
            };
        }

        public static MessageDetails SettingsErrorMessageDetails()
        {
            // Read once so that the title and the action step name the same product.
            var systemName = BrivinoProductFactory.ApplicationName;
            return new MessageDetails
            {
                Title = systemName,
                Message = "Unable to retrieve necessary settings.",
                ActionStep = "Please verify " + systemName + " settings."
            };
        }

        /// <summary>
        /// The generic communication failure, whose action step suggests a restart and gives the
        /// support contact.
        /// </summary>
        public static TransactionReceiptResponse TriPosCommunicationErrorMessage()
        {
            return new TransactionReceiptResponse
            {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = TriPosCommunicationErrorMessageDetails()
            };
        }

        /// <summary>
        /// Passes the caller's message through as is and sets no ActionStep, unlike the
        /// parameterless overload; a null message stays null.
        /// </summary>
        public static TransactionReceiptResponse TriPosCommunicationErrorMessage(string errorMessage)
        {
            return new TransactionReceiptResponse
            {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = errorMessage
                }
            };
        }


        /// <summary>
        /// The action step reads the support name and phone number from BrivinoProductFactory each
        /// time it is called.
        /// </summary>
        public static MessageDetails TriPosCommunicationErrorMessageDetails()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName, 
                Message = "Unable to communicate with triPOS.",
                ActionStep = "This issue may be resolved by restarting Windows. If the problem persists, please contact the " + BrivinoProductFactory.SupportName + " team at " + BrivinoProductFactory.SupportPhoneNumber + " and press the option for Support."
            };
        }

        /// <summary>
        /// Uses the same action step as the refund variant below; only the message differs.
        /// </summary>
        public static TransactionReceiptResponse UnableToVoidDebitCardMessage()
        {
            return new TransactionReceiptResponse
            {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "Unable to void Debit Card transaction.",
                    ActionStep = "It is recommended that you process an independent refund from the Enter Adjustment window (Ledger > Transaction > Enter Adjustment > Charge Adjustment)."
                }
            };
        }

        /// <summary>
        /// The counterpart of UnableToVoidDebitCardMessage for the case where the failed operation
        /// is a refund.
        /// </summary>
        public static TransactionReceiptResponse UnableToRefundDebitCardMessage()
        {
            return new TransactionReceiptResponse
            {
                ResultType = TransactionResultType.Error,
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "Unable to refund Debit Card transaction.",
                    ActionStep = "It is recommended that you process an independent refund from the Enter Adjustment window (Ledger > Transaction > Enter Adjustment > Charge Adjustment)."
                }
            };
        }
    }
}
