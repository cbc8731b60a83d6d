/*
 * Maps each terminal error code from TerminalException to a MessageDetails holding a message, an
 * action step and the application name as title. Every lookup builds a new MessageDetails, so a
 * caller can change the one it gets without affecting later calls. Twelve codes have their own
 * texts; any other code yields an empty MessageDetails.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Moneris.Terminals
{
    public static class TerminalErrorReceiptConverter
    {
        /// <summary>
        /// Read once when the class is first used, so later changes to ApplicationName do not reach
        /// the titles; the bad-request action step, by contrast, reads it on every call.
        /// </summary>
        private static readonly string MessageTitle = Brivino.Pos.Entities.BrivinoProductFactory.ApplicationName;

        public static MessageDetails DetermineErrorMessage(Evtedor.TerminalException.ErrorCodes error)
        {
            // Each case calls its own factory method, so adding a code means adding both a case
            // and a method; a code without a case falls to the default.
            switch (error)
            {
                case Evtedor.TerminalException.ErrorCodes.BadSwipe:
                    return CreateBadSwipeReceipt();
                case Evtedor.TerminalException.ErrorCodes.Cancelled:
                    return CreateCancelledReceipt();
                case Evtedor.TerminalException.ErrorCodes.NoSped:
                    return CreateNoSpedReceipt();
                case Evtedor.TerminalException.ErrorCodes.SpedAlreadyAttached:
                    return CreateSpedAlreadyConnectedReceipt();
                case Evtedor.TerminalException.ErrorCodes.Unverified:
                    return CreateUnverifiedAmountReceipt();
                case Evtedor.TerminalException.ErrorCodes.NoSessionKeys:
                    return CreateNoSessionKeysReceipt();
                case Evtedor.TerminalException.ErrorCodes.HostNotOk:
                    return CreateHostErrorReceipt();
                case Evtedor.TerminalException.ErrorCodes.BadRequest:
                    return CreateBadRequestReceipt();
                case Evtedor.TerminalException.ErrorCodes.ResponseNotVerified:
                    return CreateResponseNotVerifiedReceipt();
                case Evtedor.TerminalException.ErrorCodes.NetworkError:
                    return CreateNetworkErrorReceipt();
                case Evtedor.TerminalException.ErrorCodes.CardTypeMismatch:
                    return CreateCardTypeMismatchReceipt();
                case Evtedor.TerminalException.ErrorCodes.UnknownError:
                    return CreateUnknownErrorReceipt();
                default:
                    // Unlike every branch above, this result has no message, action step or title;
                    // all stay at their defaults.
                    return new MessageDetails();
            }
        }

        private static MessageDetails CreateUnknownErrorReceipt()
        {
            // Used both for the UnknownError code and as the only generic retry text.
            return new MessageDetails()
            {
                Message = "An unknown error occurred.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateCardTypeMismatchReceipt()
        {
            // One of three texts with an empty action step, along with unverified amount and
            // cancelled, so callers get "" rather than null there.
            return new MessageDetails()
            {
                Message = "Card type mismatch.",
                ActionStep = "",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateNetworkErrorReceipt()
        {
            // The network-error text points the user at the local Internet connection rather than
            // the device.
            return new MessageDetails()
            {
                Message = "There was a problem connecting to the Moneris Gateway.",
                ActionStep = "Please check your Internet connection on this computer and retry the transaction.",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateResponseNotVerifiedReceipt()
        {
            // Covers a failed authentication check on the gateway's response.
            return new MessageDetails()
            {
                Message = "Message authentication failed on response from Moneris.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateBadRequestReceipt()
        {
            // The action step names the Store ID, API token and ECR ID settings, matching the
            // Terminal properties of the same names.
            return new MessageDetails()
            {
                Message = "The Moneris gateway could not process the request.",
                ActionStep = "Please check your Store ID, API token, and ECR ID in the " +
                             Brivino.Pos.Entities.BrivinoProductFactory.ApplicationName + " settings and retry the transaction.",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateHostErrorReceipt()
        {
            // Used for the HostNotOk code.
            return new MessageDetails()
            {
                Message = "The host could not process the request.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateNoSessionKeysReceipt()
        {
            // Used when the PINpad device has no session keys.
            return new MessageDetails()
            {
                Message = "No session keys from the PINpad device.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateUnverifiedAmountReceipt()
        {
            // Empty action step, as for card type mismatch.
            return new MessageDetails()
            {
                Message = "Amount not verified.",
                ActionStep = "",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateSpedAlreadyConnectedReceipt()
        {
            // Used for the SpedAlreadyAttached code.
            return new MessageDetails()
            {
                Message = "The PINpad device is already connected.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateNoSpedReceipt()
        {
            // Used for the NoSped code; it asks the user to check the device connections.
            return new MessageDetails()
            {
                Message = "The PINpad device is not connected.",
                ActionStep = "Please check the connections and retry the transaction.",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateCancelledReceipt()
        {
            // Empty action step, since the cancel came from the device itself.
            return new MessageDetails()
            {
                Message = "The transaction was canceled on the PINpad device.",
                ActionStep = "",
                Title = MessageTitle
            };
        }

        private static MessageDetails CreateBadSwipeReceipt()
        {
            // Used for the BadSwipe code.
            return new MessageDetails()
            {
                Message = "A bad card swipe occurred.",
                ActionStep = "Please retry the transaction.",
                Title = MessageTitle
            };
        }
    }
}
