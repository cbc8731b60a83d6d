/*
 * Runs a card pre-authorization on the payment terminal in a background task while the device
 * status display is shown, then turns the outcome into a TokenizedCardResponse. An approved
 * pre-authorization is tokenized through the tokenize use case and then completed with the
 * receipt's order id and transaction number. A decline goes to the receipt presenter, and any
 * other result or a failed connection goes to the message presenter. The two response fields are
 * written by the task and read by the handlers, so RunPreAuthorization must finish before any
 * handler runs.
 */
namespace Brivino.Pos.Moneris.Core.AddCreditCard
{
    using Brivino.Core;
    using Brivino.Core.Entities;
    using Brivino.Logging;
    using Brivino.Pos.Core.AddCreditCard;
    using Brivino.Pos.Core.DeviceStatus;
    using Brivino.Pos.Core.Settings;
    using Brivino.Pos.Core.TokenizeCreditCard;
    using Brivino.Pos.Entities;
    using Brivino.Pos.Moneris.Core.ConnectToTerminal;
    using static Brivino.Pos.Moneris.Core.ConnectToTerminal.ConnectionResponse;
    using Brivino.Pos.Moneris.Core.PreAuthCompletioin;
    using Brivino.Pos.Moneris.Core.Terminal;
    using System.Threading.Tasks;
    using Brivino.Pos.Core.CreditCardTransactionReceipt;

    public class MonerisAddCreditCardUseCase : IAddCreditCardUseCase
    {
        private readonly ITerminalActionService terminalService;

        private readonly IMessagePresenter messagePresenter;

        private readonly IDeviceStatusPresenter deviceStatusPresenter;

        private readonly ICreditCardTransactionReceiptPresenter receiptPresenter;

        private readonly IPrintOptionsService printOptionsService;

        private readonly ITokenizeCreditCardUseCase tokenizeCreditCardUseCase;

        private readonly IPreAuthCompletionUseCase preAuthCompletionUseCase;

        /// <summary>
        /// Assigned inside the background task in RunPreAuthorization and read by the handlers only
        /// after the task's Wait returns.
        /// </summary>
        private ConnectionResponse connectionResponse;

        /// <summary>
        /// Assigned only when the connection succeeded; otherwise it keeps its earlier value, so
        /// the handlers check connectionResponse before reading it.
        /// </summary>
        private TransactionReceiptResponse transactionReceiptResponse;

        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(MonerisAddCreditCardUseCase));

        public MonerisAddCreditCardUseCase(ITerminalActionService terminalService, IMessagePresenter messagePresenter, IDeviceStatusPresenter deviceStatusPresenter, ICreditCardTransactionReceiptPresenter receiptPresenter, IPrintOptionsService printOptionsService, ITokenizeCreditCardUseCase tokenizeCreditCardUseCase, IPreAuthCompletionUseCase preAuthCompletionUseCase)
        {
            this.terminalService = terminalService;
            this.messagePresenter = messagePresenter;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.receiptPresenter = receiptPresenter;
            this.printOptionsService = printOptionsService;
            this.tokenizeCreditCardUseCase = tokenizeCreditCardUseCase;
            this.preAuthCompletionUseCase = preAuthCompletionUseCase;
        }

        /// <summary>
        /// Blocks until the terminal work ends. IsSuccessful is false for a failed connection, a
        /// decline or an error result; on approval the tokenization result is returned as is.
        /// </summary>
        public TokenizedCardResponse Execute(IDataId dataId, PatientData patientData)
        {
            RunPreAuthorization(patientData);

            return HandlePreAuthorizationTransactionResult(dataId, patientData);
        }

        private void RunPreAuthorization(PatientData patientData)
        {
            log.Info("Running Pre-Authorization");

            // The task is created unstarted so that it can be started before PresentDeviceStatus.
            // The lock on TerminalSyncRoot keeps other code that locks the same object off the
            // terminal meanwhile. The outer finally closes the device status even if connecting
            // throws, and the inner finally closes the connection only when it was opened.
            Task transactionTask = new Task(() =>
            {
                lock (terminalService.TerminalSyncRoot)
                {
                    try
                    {
                        deviceStatusPresenter.DeviceConnecting();

                        connectionResponse = terminalService.ConnectToTerminal();

                        if (connectionResponse.Result == ConnectionResult.Success)
                        {
                            try
                            {
                                deviceStatusPresenter.DeviceIsReadyForPreAuthorization();

                                transactionReceiptResponse = terminalService.DoPreAuthorization(patientData);
                            }
                            finally
                            {
                                terminalService.CloseConnectionToTerminal();
                            }
                        }
                    }
                    finally
                    {
                        deviceStatusPresenter.CloseDeviceStatus();
                    }
                }
            });

            transactionTask.Start();

            // Called on the calling thread after Start, so the status is shown while the task
            // talks to the terminal.
            deviceStatusPresenter.PresentDeviceStatus();

            // Wait makes sure both response fields are set before the handlers read them; an
            // exception thrown inside the task comes back out here wrapped in an
            // AggregateException.
            transactionTask.Wait();
        }

        private TokenizedCardResponse HandlePreAuthorizationTransactionResult(IDataId dataId, PatientData patientData)
        {
            if (connectionResponse.Result == ConnectionResult.Success)
            {
                return HandleSuccessfulConnection(dataId, patientData);
            }
            else
            {
                HandleFailedConnection();
            }

            // Reached only after a failed connection, once the error has been shown.
            return new TokenizedCardResponse { IsSuccessful = false };
        }

        private TokenizedCardResponse HandleSuccessfulConnection(IDataId dataId, PatientData patientData)
        {
            // There are three outcomes. Approved tokenizes and then completes the
            // pre-authorization. NotApproved shows the receipt with the loaded print options and
            // the default option for dataId. Any other result shows the response's error details.
            if (transactionReceiptResponse.ResultType == TransactionResultType.Approved)
            {
                return HandleSuccessfulPreAuthorization(dataId, patientData);
            }
            
            if (transactionReceiptResponse.ResultType == TransactionResultType.NotApproved)
            {
                receiptPresenter.DisplayTransactionResults(transactionReceiptResponse, printOptionsService.Load(), printOptionsService.GetDefaultOption(dataId), patientData);
            }
            else
            {
                messagePresenter.DisplayErrorMessage(transactionReceiptResponse.ErrorMessageDetails);
            }

            return new TokenizedCardResponse { IsSuccessful = false };
        }

        private TokenizedCardResponse HandleSuccessfulPreAuthorization (IDataId dataId, PatientData patientData)
        {
            // Tokenizing comes before completion. The bool from the completion use case is not
            // checked, so the tokenization response is returned whatever the completion returns.
            TokenizedCardResponse response = TokenizeCreditCard(dataId, patientData);

            preAuthCompletionUseCase.Execute(transactionReceiptResponse.ApprovedReceipt.OrderId, transactionReceiptResponse.ApprovedReceipt.TransactionNumber);

            return response;
        }

        private TokenizedCardResponse TokenizeCreditCard(IDataId dataId, PatientData patientData)
        {
            return tokenizeCreditCardUseCase.TokenizeCard(dataId, BuildTokenizeTransactionRequest(patientData));
        }

        private TokenizeTransactionRequest BuildTokenizeTransactionRequest(PatientData patientData)
        {
            // Every field except PatientData comes from the approved receipt; TransactionId takes
            // the receipt's TransactionNumber.
            return new TokenizeTransactionRequest
            {
                CardType = transactionReceiptResponse.ApprovedReceipt.CardType,
                OrderId = transactionReceiptResponse.ApprovedReceipt.OrderId,
                TransactionId = transactionReceiptResponse.ApprovedReceipt.TransactionNumber,
                PatientData = patientData,
                LastFour = transactionReceiptResponse.ApprovedReceipt.LastFour
            };
        }

        private void HandleFailedConnection()
        {
            PresentConnectionError();
        }

        private void PresentConnectionError()
        {
            // Uses the error details from the connection response, not from the transaction
            // receipt.
            messagePresenter.DisplayErrorMessage(connectionResponse.ErrorMessageDetails);
        }
    }
}
