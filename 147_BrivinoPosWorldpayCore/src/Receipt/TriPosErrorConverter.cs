/*
 * Turns failed triPOS transaction responses and PIN pad or card reader conditions into
 * MessageDetails records, each holding a message, an action step for the cashier and a shared
 * title. CreateFailedError is the only method that inspects a response: it switches on the
 * processor's host response code and hands every host code it does not list to a second switch on
 * the express response code. In that second switch the InvalidTran case also branches on the
 * concrete response type. The other factory methods return fixed text, and two of them pick their
 * text by searching the error message for a substring and put the lane number into it. There is no
 * mutable state, so the methods can be called in any order.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Receipt
{
    public static class TriPosErrorConverter
    {
        /// <summary>
        /// Evaluated once during type initialization and then reused as the Title of every
        /// MessageDetails this class builds.
        /// </summary>
        private static readonly string MessageTitle = BrivinoProductFactory.ApplicationName;

        #region Create Error Messages

        /// <summary>
        /// Reads ProcessorResponse.HostResponseCode first, so both transactionResponse and its
        /// ProcessorResponse must be non-null or the method throws NullReferenceException. For
        /// example, a host code of InsufficientFunds returns the same "Declined." message as
        /// Declined, while a host code absent from this switch falls through to the express-code
        /// lookup.
        /// </summary>
        public static MessageDetails CreateFailedError(BaseTransactionResponse transactionResponse)
        {
            // Shared action step for the referral cases below, kept in one constant so the three
            // codes cannot drift apart.
            const string contactBankMessage = "Please contact the card issuer's authorization center for instructions on how to proceed.";

            var hostResponse = transactionResponse.ProcessorResponse.HostResponseCode;

            switch (hostResponse)
            {
                // These codes share one referral message telling the cashier to call the issuer.
                case HostResponseCode.A5:
                case HostResponseCode.CallAmericanExpress:
                case HostResponseCode.CallAuthorizationCenter:
                    return new MessageDetails
                    {
                        Message = "Card issuer needs more information before approving the sale.",
                        ActionStep = contactBankMessage,
                        Title = MessageTitle
                    };

                // Uses the same message and action step as BadMerchantNumber and
                // TranTypeNotSupported in the express fallback, so edits to one should be mirrored
                // in the other.
                case HostResponseCode.InvalidMerchantNumber:
                    return new MessageDetails
                    {
                        Message = "Invalid account.",
                        ActionStep = "Please check your Worldpay account settings, and try again.",
                        Title = MessageTitle
                    };

                // The keep-the-card message: the cashier is told to retain the card and ask for
                // another payment form.
                case HostResponseCode.UseNational:
                    return new MessageDetails
                    {
                        Message = "Declined by issuing bank with request to recover card.",
                        ActionStep = "Please inform the customer that you have been instructed to keep the card and ask for an alternative form of payment.",
                        Title = MessageTitle
                    };

                // Both codes map to one generic decline, so the cashier is not told whether funds
                // were the reason.
                case HostResponseCode.Declined:
                case HostResponseCode.InsufficientFunds:
                    return new MessageDetails
                    {
                        Message = "Declined.",
                        ActionStep = "Please retry the transaction or try a different card.",
                        Title = MessageTitle
                    };

                // The host code value is formatted into the brackets. The action step passes the
                // processor's HostResponseMessage through unchanged rather than using fixed text.
                case HostResponseCode.InvalidTransaction:
                case HostResponseCode.InvalidSoftwareConfiguration:
                    return new MessageDetails
                    {
                        Message = string.Format("Invalid request [{0}].", hostResponse),
                        ActionStep = transactionResponse.ProcessorResponse.HostResponseMessage,
                        Title = MessageTitle
                    };

                case HostResponseCode.InvalidAmount:
                    return new MessageDetails
                    {
                        Message = "Invalid amount.",
                        ActionStep = "Please retry the transaction with a valid amount.",
                        Title = MessageTitle
                    };

                case HostResponseCode.InvalidCardNumber:
                    return new MessageDetails
                    {
                        Message = "Invalid card number.",
                        ActionStep = "Please retry the transaction or try a different card.",
                        Title = MessageTitle
                    };

                // An expired card cannot succeed on retry, so only a different card is suggested.
                case HostResponseCode.ExpiredCard:
                    return new MessageDetails
                    {
                        Message = "Expired card.",
                        ActionStep = "Please try a different card.",
                        Title = MessageTitle
                    };

                // This host code is presented to the cashier as a wrong debit PIN.
                case HostResponseCode.ReEnterTransaction:
                    return new MessageDetails
                    {
                        Message = "Invalid Debit PIN entered.",
                        ActionStep = "Please retry the transaction.",
                        Title = MessageTitle
                    };

                // Same text as the DuplicateOrderId case in the express fallback; keep the two in
                // step.
                case HostResponseCode.Duplicate:
                    return new MessageDetails
                    {
                        Message = "Duplicate previous transaction.",
                        ActionStep = "Declined as a duplicate transaction. The same card and amount within the same batch was previously approved.",
                        Title = MessageTitle
                    };

                // Any host code not listed above, for example one added to the processor later, is
                // resolved through the express response code instead.
                default:
                    return InvalidHostCodeReturnExpressCodeMessage(transactionResponse);
            }
        }

        /// <summary>
        /// Fallback for unlisted host codes; reads ExpressResponseCode from the same
        /// ProcessorResponse. Only the InvalidTran case looks at the response's runtime type, and
        /// every express code not listed ends in the generic failure message.
        /// </summary>
        private static MessageDetails InvalidHostCodeReturnExpressCodeMessage(
            BaseTransactionResponse transactionResponse)
        {
            var expressMessageCode = transactionResponse.ProcessorResponse.ExpressResponseCode;

            switch (expressMessageCode)
            {
                // Both express codes produce the same account-settings message as the host
                // InvalidMerchantNumber case.
                case ExpressResponseCode.BadMerchantNumber:
                case ExpressResponseCode.TranTypeNotSupported:
                    return new MessageDetails
                    {
                        Message = "Invalid account.",
                        ActionStep = "Please check your Worldpay account settings, and try again.",
                        Title = MessageTitle
                    };

                case ExpressResponseCode.DuplicateOrderId:
                    return new MessageDetails
                    {
                        Message = "Duplicate previous transaction.",
                        ActionStep = "Declined as a duplicate transaction. The same card and amount within the same batch was previously approved.",
                        Title = MessageTitle
                    };

                case ExpressResponseCode.InvalidTran:
                    // Type tests run in order: a void is checked first, then refund or return. Any
                    // other response type falls through to the raw processor text below.
                    if (transactionResponse is VoidResponse)
                    {
                        return new MessageDetails
                        {
                            Message = "Could not process the requested void.",
                            ActionStep = "Please log in to the iQ merchant portal to review the current status of the transaction.",
                            Title = MessageTitle
                        };
                    }

                    if (transactionResponse is RefundResponse || transactionResponse is ReturnResponse)
                    {
                        return new MessageDetails
                        {
                            Message = "Could not process the requested refund.",
                            ActionStep = "Please log in to the iQ merchant portal to review the current status of the transaction.",
                            Title = MessageTitle
                        };
                    }

                    // For other transaction types the processor's ExpressResponseMessage is shown
                    // as-is, with an empty action step because there is no generic advice to give.
                    return new MessageDetails
                    {
                        Message = transactionResponse.ProcessorResponse.ExpressResponseMessage,
                        ActionStep = string.Empty,
                        Title = MessageTitle
                    };

                // Every express code not matched above ends here with a generic retry prompt.
                default:

                    return new MessageDetails
                    {
                        Message = "The operation failed.",
                        ActionStep = "Please retry the transaction.",
                        Title = MessageTitle
                    };
            }
        }

        /// <summary>
        /// Used for failures to reach the payment processor, as opposed to a decline returned by
        /// it.
        /// </summary>
        public static MessageDetails CreateHostError()
        {
            return new MessageDetails
            {
                Message = "There was a problem connecting to the payment processor.",
                ActionStep = "Please check your Internet connection on this computer and retry the transaction.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Fixed message for a PIN pad timeout waiting on the customer; it carries no lane or
        /// response details.
        /// </summary>
        public static MessageDetails CreateTimeoutError()
        {
            return new MessageDetails
            {
                Message = "The PINpad device timed out while waiting for a response from the customer.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateCardError()
        {
            return new MessageDetails
            {
                Message = "There was a problem reading the card data.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateUnknownCardError()
        {
            return new MessageDetails
            {
                Message = "Card not supported.",
                ActionStep = "Please try a different card.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// The action step is empty because a cancel key press needs no recovery advice.
        /// </summary>
        public static MessageDetails CreateCanceledError()
        {
            return new MessageDetails
            {
                Message = "The \"Cancel\" key was pressed in response to a prompt on the PINpad device. The transaction in progress was canceled.",
                ActionStep = string.Empty,
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateChipError()
        {
            return new MessageDetails
            {
                Message = "The chip on the card is damaged or malfunctioning.",
                ActionStep = "Please try a different card.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Branches on a case-sensitive search of errorMessage, so a null errorMessage throws
        /// before any message is built. Text containing "CardAuthorization" gets the debit save
        /// instructions; anything else is reported as a disconnected device, with laneId inserted.
        /// For example, laneId 3 gives "...assigned to lane 3 is no longer connected."
        /// </summary>
        public static MessageDetails CreatePinPadError(int laneId, string errorMessage)
        {
            if (errorMessage.Contains("CardAuthorization"))
            {
                // The multi-step instructions are built with explicit "\r\n" pairs, and
                // back-to-back pairs leave blank lines between the steps and the closing
                // paragraph.
                return new MessageDetails
                {
                    Message = "Debit card could not be saved.",
                    ActionStep =
                        "Please try again by doing the following:" + "\r\n" +
                        "\r\n" +
                        "1) Initiate the Add Card process." + "\r\n" +
                        "2) Have the cardholder insert or swipe the debit card." + "\r\n" +
                        "3) When prompted, have them select the following option on the device:" + "\r\n" +
                        "    - For Visa, select \"Visa Debit\"." + "\r\n" +
                        "    - For MasterCard, select \"MasterCard\"." + "\r\n" +
                        "\r\n" +
                        "If you have already taken the above steps and you are still seeing this message, " +
                        "either instruct the cardholder to try a different card or run the card for a payment transaction " +
                        "and then save the card from the Approved screen that appears after the transaction has processed.",
                    Title = MessageTitle
                };
            }
            // The lane number is the only dynamic part; the errorMessage text itself is not shown
            // in this case.
            return new MessageDetails
            {
                Message = string.Format("Unknown error: The PIN pad device assigned to lane {0} is no longer connected.", laneId),
                ActionStep = "Check device settings and cable connections.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Same action step as CreateUseChipReaderError, with different wording in the message.
        /// </summary>
        public static MessageDetails CreateSwipedCardIsChipCapableError()
        {
            return new MessageDetails
            {
                Message = "Invalid swipe, chip on card detected.",
                ActionStep = "Please insert card.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Reports an offline store-and-forward approval. The action step is empty because the sale
        /// was approved and only the electronic approval is pending.
        /// </summary>
        public static MessageDetails CreateApprovedByMerchantError()
        {
            return new MessageDetails
            {
                Message = "Network unavailable, \"Store and Forward\" approved. Electronic approval is pending network reconnect.",
                ActionStep = string.Empty,
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateChipReaderError()
        {
            return new MessageDetails
            {
                Message = "Unable to detect chip.",
                ActionStep = "Please reinsert the card completely with the chip facing up.",
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateUseChipReaderError()
        {
            return new MessageDetails
            {
                Message = "Swipe not allowed. Chip detected on card.",
                ActionStep = "Please insert card.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// The opposite case to the chip prompts above: no chip was found, so the cashier is asked
        /// to swipe.
        /// </summary>
        public static MessageDetails CreateUseMagneticStripeError()
        {
            return new MessageDetails
            {
                Message = "No chip detected.",
                ActionStep = "Please swipe card.",
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateCardRemovedError()
        {
            return new MessageDetails
            {
                Message = "The card was removed before the transaction could be processed.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateCardBlockedError()
        {
            return new MessageDetails
            {
                Message = "A block has been placed on the card.",
                ActionStep = "Please try a different card.",
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateCardNotSupportedError()
        {
            return new MessageDetails
            {
                Message = "The card is not supported.",
                ActionStep = "Please try a different card.",
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateBadCardError()
        {
            return new MessageDetails
            {
                Message = "Transaction not allowed.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Suggests swiping rather than retrying the chip.
        /// </summary>
        public static MessageDetails CreateCandidateListEmptyError()
        {
            return new MessageDetails
            {
                Message = "Transaction failed.",
                ActionStep = "Please try swiping the card.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Returns exactly the same message and action step as CreateApplicationBlockedError, so
        /// the cashier cannot tell the two cases apart.
        /// </summary>
        public static MessageDetails CreateIssuerAuthenticationFailedError()
        {
            return new MessageDetails
            {
                Message = "Failed to read card.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Empty action step, so only the missing device setup is reported.
        /// </summary>
        public static MessageDetails CreateCardDataEncryptionNotEnabledError()
        {
            return new MessageDetails
            {
                Message = "Device set up missing.",
                ActionStep = string.Empty,
                Title = MessageTitle
            };
        }

        /// <summary>
        /// The action step is empty because the purchase portion stands and only the cash back was
        /// refused.
        /// </summary>
        public static MessageDetails CreateApprovedExceptCashBackError()
        {
            return new MessageDetails
            {
                Message = "Purchase amount approved, cash back amount declined.",
                ActionStep = string.Empty,
                Title = MessageTitle
            };
        }

        public static MessageDetails CreateApplicationBlockedError()
        {
            return new MessageDetails
            {
                Message = "Failed to read card.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Also uses a case-sensitive substring test, so errorMessage must be non-null. Text
        /// containing "tethered" is replaced by a lane-specific device message; any other text is
        /// echoed after a prefix. For example, "Port busy" becomes "Unknown error: Port busy".
        /// </summary>
        public static MessageDetails CreateNoneError(int laneId, string errorMessage)
        {
            //Handle specific errors
            if (errorMessage.Contains("tethered"))
            {
                return new MessageDetails
                {
                    Message = string.Format("Unknown error: The PIN pad device assigned to lane {0} is not ready or is no longer connected.", laneId),
                    ActionStep = "Check device settings and cable connections.",
                    Title = MessageTitle
                };
            }

            // The caller's raw text is shown to the cashier here, so its wording reaches the
            // screen unchanged.
            return new MessageDetails
            {
                Message = "Unknown error: " + errorMessage,
                ActionStep = "Check device settings and cable connections.",
                Title = MessageTitle
            };
        }

        /// <summary>
        /// Concatenation with a null errorMessage does not throw; it yields just "Unknown host
        /// error: ". The action step points to support for errors that keep happening.
        /// </summary>
        public static MessageDetails CreateUnknownError(string errorMessage)
        {
            return new MessageDetails
            {
                Message = "Unknown host error: " + errorMessage,
                ActionStep = "Please try again. If the issue continues please contact support.",
                Title = MessageTitle
            };
        }

        #endregion
    }
}
