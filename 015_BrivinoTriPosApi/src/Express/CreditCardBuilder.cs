/*
 * Turns lane sale, void, reversal and return inputs, together with the shared HeaderData, into
 * Express request objects. Each public builder puts together the same parts: Application and
 * Credentials copied from the header, a Transaction taken from the request, and a Terminal from
 * BuildTerminal keyed by lane. Some builders then overwrite single terminal fields for their case.
 * The class has no instance state, so one builder can serve any number of calls. The only outside
 * value it reads is BrivinoProductFactory.TerminalId.
 */
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.Pos.Entities;

namespace Brivino.TriPos.Api.Express
{
    public class CreditCardBuilder : ICreditCardBuilder
    {
        #region Card and CVDs

        /// <summary>
        /// Fixed codes that BuildTerminal places on every terminal. CardInputCode is the only one a
        /// builder later changes to another constant here. CvvCodeNotProvided equals 1, the same
        /// literal that the reversal builders write into CVVPresenceCode.
        /// </summary>
        public const int CardNotPresent = 3;
        public const int CardholderNotPresent = 3;
        public const int CardInputCodeUnknown = 1;
        public const int CardInputCodeManualKeyed = 4;
        public const int TerminalCapabilityCodeNoTerminal = 5;
        public const int TerminalEnvironmentCodeNoTerminal = 2;
        public const int MotoEciCodeNotUsed = 2;
        public const int CvvCodeNotProvided = 1;

        #endregion

        #region Reversal Types

        /// <summary>
        /// ReversalType values. The one-argument BuildTransaction(ExpressVoidRequest), used by the
        /// void builder, passes SystemReversal (0). Both reversal builders pass FullReversal (1).
        /// </summary>
        public const int SystemReversal = 0;
        public const int FullReversal = 1;

        #endregion

        #region Public Methods

        /// <summary>
        /// The sale carries no card data, only the token, which goes into
        /// PaymentAccount.PaymentAccountID. Because the amount is read through
        /// TransactionAmountDecimal, missing or unparsable amount text gives a sale for 0.
        /// </summary>
        public CreditCardSale BuildCreditCardSale(string token, SaleRequest saleRequest, HeaderData headerData)
        {
            var terminal = BuildTerminal(saleRequest.LaneId);
            // This must come after BuildTerminal, which sets CardInputCode to
            // CardInputCodeUnknown. It changes the input code from 1 to 4.
            terminal.CardInputCode = CardInputCodeManualKeyed;
            return new CreditCardSale
            {
                Application = this.BuildApplication(headerData),
                Credentials = this.BuildCredentials(headerData),
                Transaction = this.BuildTransaction(saleRequest),
                Terminal = terminal,
                PaymentAccount = new ExpressRequestCard { PaymentAccountID = token }
            };
        }

        /// <summary>
        /// The void keeps BuildTerminal's defaults untouched, and its transaction gets ReversalType
        /// SystemReversal through the one-argument overload.
        /// </summary>
        public CreditCardVoid BuildCreditCardVoid(ExpressVoidRequest voidRequest, HeaderData headerData)
        {
            return new CreditCardVoid
            {
                Application = this.BuildApplication(headerData),
                Credentials = this.BuildCredentials(headerData),
                Transaction = this.BuildTransaction(voidRequest),
                Terminal = this.BuildTerminal(voidRequest.LaneId)
            };
        }

        /// <summary>
        /// Unlike the void, this sets CVVPresenceCode to 1 on the terminal and sends ReversalType
        /// FullReversal.
        /// </summary>
        public CreditCardReversal BuildCreditCardReversal(ExpressVoidRequest reversalRequest, HeaderData headerData)
        {
            var terminal = BuildTerminal(reversalRequest.LaneId);
            terminal.CVVPresenceCode = 1;
            return new CreditCardReversal
            {
                Application = this.BuildApplication(headerData),
                Credentials = this.BuildCredentials(headerData),
                Transaction = this.BuildTransaction(reversalRequest, FullReversal),
                Terminal = terminal
            };
        }

        /// <summary>
        /// Built the same way as BuildCreditCardReversal; only the root type differs.
        /// </summary>
        public DebitCardReversal BuildDebitCardReversal(ExpressVoidRequest reversalRequest, HeaderData headerData)
        {
            var terminal = BuildTerminal(reversalRequest.LaneId);
            terminal.CVVPresenceCode = 1;
            return new DebitCardReversal
            {
                Application = this.BuildApplication(headerData),
                Credentials = this.BuildCredentials(headerData),
                Transaction = this.BuildTransaction(reversalRequest, FullReversal),
                Terminal = terminal
            };
        }

        /// <summary>
        /// Builds Application and Credentials inline with the same field copies the private helpers
        /// make. The transaction carries TransactionID and MarketCode 2 but never assigns
        /// ReversalType.
        /// </summary>
        public CreditCardReturn BuildCreditCardReturn(ExpressReturnRequest returnRequest, HeaderData headerData)
        {
            return new CreditCardReturn
            {
                Application = new Application
                {
                    ApplicationID = headerData.ApplicationId,
                    ApplicationName = headerData.ApplicationName,
                    ApplicationVersion = headerData.ApplicationVersion
                },
                Credentials = new Credentials
                {
                    AccountToken = headerData.AccountToken, AccountID = headerData.AccountId,
                    AcceptorID = headerData.AcceptorId
                },
                Transaction = new ExpressRequestTransaction
                {
                    TransactionID = returnRequest.TransactionId,
                    TransactionAmountDecimal = returnRequest.TransactionAmount,
                    ReferenceNumber = returnRequest.ReferenceNumber, TicketNumber = returnRequest.TicketNumber,
                    MarketCode = 2
                },
                Terminal = BuildTerminal(returnRequest.LaneId)
            };
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Void path: defaults the reversal type to SystemReversal.
        /// </summary>
        private ExpressRequestTransaction BuildTransaction(ExpressVoidRequest reversalRequest)
        {
            return BuildTransaction(reversalRequest, SystemReversal);
        }
        /// <summary>
        /// Shared by void and reversals. The transaction ID and decimal amount are copied from the
        /// request unchanged, and MarketCode is always 2.
        /// </summary>
        private ExpressRequestTransaction BuildTransaction(ExpressVoidRequest reversalRequest, int reversal)
        {
            return new ExpressRequestTransaction
            {
                TransactionID = reversalRequest.TransactionId,
                TransactionAmountDecimal = reversalRequest.TransactionAmount,
                ReferenceNumber = reversalRequest.ReferenceNumber, TicketNumber = reversalRequest.TicketNumber,
                MarketCode = 2, ReversalType = reversal
            };
        }
        private Credentials BuildCredentials(HeaderData headerData)
        {
            return new Credentials
            {
                AccountToken = headerData.AccountToken, AccountID = headerData.AccountId,
                AcceptorID = headerData.AcceptorId
            };
        }

        private Application BuildApplication(HeaderData headerData)
        {
            return new Application
            {
                ApplicationID = headerData.ApplicationId, ApplicationName = headerData.ApplicationName,
                ApplicationVersion = headerData.ApplicationVersion
            };
        }

        /// <summary>
        /// Returns a new Terminal on each call, so a caller can change fields without affecting
        /// other requests. Lane 0 becomes 1 (laneId 0 → LaneId 1, laneId 7 → 7). Negative values
        /// pass through as they are.
        /// </summary>
        private Terminal BuildTerminal(int laneId)
        {
            return new Terminal
            {
                TerminalId = BrivinoProductFactory.TerminalId,
                LaneId = laneId == 0 ? 1 : laneId,
                CardPresentCode = CardNotPresent, CardholderPresentCode = CardholderNotPresent,
                CardInputCode = CardInputCodeUnknown, TerminalCapabilityCode = TerminalCapabilityCodeNoTerminal,
                TerminalEnvironmentCode = TerminalEnvironmentCodeNoTerminal, MotoECICode = MotoEciCodeNotUsed
            };
        }

        /// <summary>
        /// A sale transaction has no TransactionID. PartialApprovedFlag is always 0 and MarketCode
        /// is 2.
        /// </summary>
        private ExpressRequestTransaction BuildTransaction(SaleRequest saleRequest)
        {
            return new ExpressRequestTransaction()
            {
                TransactionAmountDecimal = saleRequest.TransactionAmountDecimal,
                ReferenceNumber = saleRequest.ReferenceNumber, TicketNumber = saleRequest.TicketNumber,
                MarketCode = 2, PartialApprovedFlag = 0
            };
        }
        #endregion
    }
}
