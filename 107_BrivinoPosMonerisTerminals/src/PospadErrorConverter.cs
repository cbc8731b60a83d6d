namespace Brivino.Pos.Moneris.Terminals
{
    using Brivino.Core.Entities;
    using Brivino.Pos.Entities;

    /// <summary>
    /// Turns a pad error message into user text. The match is on the full exact string "Pospad
    /// Error Code: N", so any other wording gets the generic unknown error.
    /// </summary>
    public static class PospadErrorConverter
    {

        /// <summary>
        /// Read once when the class is first used; later changes to the application name are not
        /// picked up by the title, though action steps that build the name inline read it on each
        /// call.
        /// </summary>
        private static readonly string MessageTitle = BrivinoProductFactory.ApplicationName;

        /// <summary>
        /// Determines the correct message details to return given the error message
        /// from the posPad port
        /// </summary>
        /// <param name="errorMessage">Error message to be returned if its known</param>
        /// <returns>Message details of the correct error code otherwise a generic unknown error code</returns>
        public static MessageDetails DeterminePosPadError(string errorMessage)
        {
            // Codes 150, 151, 160 and 613 all produce the same update-required text; they are kept
            // as separate builders so each can change on its own.
            switch (errorMessage)
            {
                case "Pospad Error Code: 150":
                    return CreateTransactionNotAllowedError();

                case "Pospad Error Code: 151":
                    return CreateTransactionNotAllowedError151();

                case "Pospad Error Code: 160":
                    return CreateTransactionNotAllowedError160();

                case "Pospad Error Code: 613":
                    return CreateTransactionNotAllowedError613();

                case "Pospad Error Code: 52":
                    return CreateInitializingRequestError();

                case "Pospad Error Code: 99":
                    return CreateEmvCardRemovedError();

                case "Pospad Error Code: 101":
                    return CreateInvalidRequestParameterError();

                case "Pospad Error Code: 103":
                    return CreateInvalidTrack2Error();

                case "Pospad Error Code: 152":
                    return CreateRefundLimitExceededError();

                case "Pospad Error Code: 162":
                    return CreateProcessLasRequestError();

                case "Pospad Error Code: 190":
                    return CreateExternalMsrError();

                case "Pospad Error Code: 400":
                    return CreatePinPadTimeoutError();

                case "Pospad Error Code: 401":
                    return CreateCancelRequestError();

                case "Pospad Error Code: 450":
                    return CreateCorruptMasterKeyError();

                case "Pospad Error Code: 620":
                    return CreateNoStoredMasterCardDataError();

                // Unmatched messages, including null, are shown to the user word for word inside
                // the generic text.
                default:
                    return CreateUnknownError(errorMessage);
            }
        }

        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for "No stored MasterCard EMV data" error code (620)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateNoStoredMasterCardDataError()
        {
            // An empty action step means there is nothing for the user to do beyond reading the
            // message.
            return new MessageDetails
            {
                Message = "No stored MasterCard EMV data is available in the PINpad to be passed.",
                ActionStep = "",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for update PINpad device error code (High Level Error Message Table 400)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreatePinPadTimeoutError()
        {
            return new MessageDetails
            {
                Message = "The PINpad device timed out while waiting for a response from the customer.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for "Corrupt Master Key" error code (High Level Error Message Table 450)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateCorruptMasterKeyError()
        {
            return new MessageDetails
            {
                Message = "The PINpad device requires a re-injection of new keys from Moneris before a transaction can be performed.",
                ActionStep = $"Please go to the {BrivinoProductFactory.ApplicationName} settings to update the PINpad device.",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for cancel request error code (High Level Error Message Table 401)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateCancelRequestError()
        {
            return new MessageDetails
            {
                Message = "The \"Cancel\" key was pressed in response to a prompt on the PINpad device. The transaction in progress was canceled.",
                ActionStep = "",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for update external msr error code (High Level Error Message Table 190)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateExternalMsrError()
        {
            return new MessageDetails
            {
                Message = "A card was swiped using an external magnetic stripe reader. Please swipe again using the PINpad.",
                ActionStep = "",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for process last refund error code (High Level Error Message Table 162)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateProcessLasRequestError()
        {
            return new MessageDetails
            {
                Message = "The PINpad is still processing the last transaction request or command.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for refund limit exceed error code (High Level Error Message Table 152)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateRefundLimitExceededError()
        {
            return new MessageDetails
            {
                Message = "The amount used in the Refund transaction exceeds the refund limit for the card used.",
                ActionStep = "",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for invalid track 2 looks like card data error code (High Level Error Message Table 103)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateInvalidTrack2Error()
        {
            return new MessageDetails
            {
                Message = "Invalid Track2 data.",
                ActionStep = "",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for invalid transaction request parameter error code (High Level Error Message Table 101)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateInvalidRequestParameterError()
        {
            return new MessageDetails
            {
                Message = "Invalid transaction request parameter.",
                ActionStep = "",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for emv card removed error code (High Level Error Message Table 99)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateEmvCardRemovedError()
        {
            return new MessageDetails
            {
                Message = "The chip card was removed before the transaction was complete.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

       
        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for initializing request error code (High Level Error Message Table 52)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateInitializingRequestError()
        {
            return new MessageDetails
            {
                Message = "Initialization was requested while port was being used.",
                ActionStep = "",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for transaction not allowed error code (High Level Error Message Table 150)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateTransactionNotAllowedError()
        {
            return new MessageDetails
            {
                Message = "The PINpad device requires an update from Moneris before the transaction can be performed.",
                ActionStep = $"Please go to the {BrivinoProductFactory.ApplicationName} settings to update the PINpad device.",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for transaction not allowed error code (High Level Error Message Table 151)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateTransactionNotAllowedError151()
        {
            return new MessageDetails
            {
                Message = "The PINpad device requires an update from Moneris before the transaction can be performed.",
                ActionStep = $"Please go to the {BrivinoProductFactory.ApplicationName} settings to update the PINpad device.",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for transaction not allowed error code (High Level Error Message Table 160)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateTransactionNotAllowedError160()
        {
            return new MessageDetails
            {
                Message = "The PINpad device requires an update from Moneris before the transaction can be performed.",
                ActionStep = $"Please go to the {BrivinoProductFactory.ApplicationName} settings to update the PINpad device.",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a <see cref="MessageDetails"/> for transaction not allowed error code (High Level Error Message Table 613)
        /// </summary>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateTransactionNotAllowedError613()
        {
            return new MessageDetails
            {
                Message = "The PINpad device requires an update from Moneris before the transaction can be performed.",
                ActionStep = $"Please go to the {BrivinoProductFactory.ApplicationName} settings to update the PINpad device.",
                Title = MessageTitle
            };
        }


        /// <summary>
        /// Creates a generic <see cref="MessageDetails"/> for unknown error code
        /// </summary>
        /// <param name="errorMessage">Moneris error message</param>
        /// <returns>Error code object containing error details</returns>
        private static MessageDetails CreateUnknownError(string errorMessage)
        {
            // A null message gives "Unknown host error: " followed by nothing.
            return new MessageDetails
            {
                Message = $"Unknown host error: {errorMessage}",
                ActionStep = "Please try again. If the issue continues please contact support.",
                Title = MessageTitle
            };
        }
    }
}
