/*
 * Wraps the payment card terminal in blocking calls. Each terminal action is started with
 * callbacks, and the calling thread then spins until the terminal raises its ready callback.
 * Meanwhile, result callbacks store the latest transaction or key exchange response in fields that
 * the method returns once the wait ends. The wait flag and response fields are shared by every
 * call; KeyExchangeUseCase serializes its use by locking TerminalSyncRoot. Connection failures
 * become ConnectionResponse errors, while void and preauthorization turn action failures into
 * empty receipts.
 */
using System;
using Brivino.Logging;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using System.Threading;

namespace Brivino.Pos.Moneris.Core.Terminal
{
    public class MonerisTerminalActionService : ITerminalActionService
    {
        protected readonly IPaymentCardTerminal PaymentCardTerminal;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(MonerisTerminalActionService));
        /// <summary>
        /// Lock object exposed as TerminalSyncRoot; this class never locks it itself, so
        /// serializing terminal use is left to callers.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// True from the start of a terminal action until TerminalIsReady clears it;
        /// DoTerminalAction spins on it.
        /// </summary>
        private bool waitingForTerminalResponse;
        private TransactionReceiptResponse response;
        private KeyExchangeResponse keyExchangeResponse;

        public MonerisTerminalActionService(IPaymentCardTerminal paymentCardTerminal)
        {
            PaymentCardTerminal = paymentCardTerminal;
        }

        public object TerminalSyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        /// Full connection for transactions: connect or initialize, then configure the terminal
        /// EcrId. An exception from either step becomes a ConnectionError response with details
        /// built from that exception.
        /// </summary>
        public ConnectionResponse ConnectToTerminal()
        {
            try
            {
                TryToConnectToTerminal();
                TryToConfigureTerminalEcrId();
                return ConnectionResponseFactory.ConnectionSuccessful();
            }
            catch (Exception e)
            {
                return ConnectionResponseFactory.ConnectionError(ConnectionResponseMessageDetailsFactory.MakeMessageDetails(e));
            }
        }

        /// <summary>
        /// Same as ConnectToTerminal but skips EcrId configuration; the key exchange path uses this
        /// because it passes its own ecrId to the exchange.
        /// </summary>
        public ConnectionResponse ConnectToTerminalWithoutEcrId()
        {
            try
            {
                TryToConnectToTerminal();
                return ConnectionResponseFactory.ConnectionSuccessful();
            }
            catch (Exception e)
            {
                return ConnectionResponseFactory.ConnectionError(ConnectionResponseMessageDetailsFactory.MakeMessageDetails(e));
            }
        }

        private void TryToConfigureTerminalEcrId()
        {
            PaymentCardTerminal.ConfigureTerminalEcrId();
        }

        private void TryToConnectToTerminal()
        {
            // The connection check is given TerminalIsReady but is not followed by a wait; only
            // the initialization below blocks, and it runs only when the status read after the
            // check is not Ready.
            CheckConnectionToTerminal();
            if (!IsTerminalConnected()) InitializeTerminalConnection();
        }

        private void CheckConnectionToTerminal()
        {
            PaymentCardTerminal.CheckConnectionToTerminal(TerminalIsReady);
        }

        private bool IsTerminalConnected()
        {
            return (PaymentCardTerminal.Status == TerminalStatus.Ready);
        }

        private void InitializeTerminalConnection()
        {
            DoTerminalAction(() => PaymentCardTerminal.Initialize(TerminalIsReady));
        }

        /// <summary>
        /// Never throws: any failure is logged as a warning and yields an empty string.
        /// </summary>
        public string GetTerminalSerialNumber()
        {
            try
            {
                var serialNumber = PaymentCardTerminal.GetSerialNumber();
                return serialNumber;
            }
            catch (Exception e)
            {
                log.Warn(string.Format("Getting the terminal serial number failed with exception: [{0}]", e));
                return string.Empty;
            }
        }

        public void CloseConnectionToTerminal()
        {
            PaymentCardTerminal.CloseConnection();
        }

        public void ChangeComPort(string comPort)
        {
            PaymentCardTerminal.ChangeComPort(comPort);
        }

        /// <summary>
        /// Blocks until the terminal reports ready, then returns whatever KeyExchangeComplete
        /// stored.
        /// </summary>
        public KeyExchangeResponse RunKeyExchange(string storeId, string apiToken, string ecrId)
        {
            DoTerminalAction(() => PaymentCardTerminal.DoKeyExchange(TerminalIsReady, KeyExchangeComplete, storeId, apiToken, ecrId));
            return keyExchangeResponse;
        }

        public TransactionReceiptResponse DoPurchase(decimal amount, NamedReceiptBase namedReceiptEntity)
        {
            return DoTransaction(() => PaymentCardTerminal.DoPurchase(TransactionComplete, amount, namedReceiptEntity));
        }

        public TransactionReceiptResponse DoManualPurchase(decimal amount, NamedReceiptBase namedReceiptEntity)
        {
            return DoManualTransaction(() => PaymentCardTerminal.DoManualPurchase(TransactionComplete, amount, namedReceiptEntity));
        }

        public TransactionReceiptResponse DoRefund(decimal amount, string patientName)
        {
            return DoTransaction(() => PaymentCardTerminal.DoRefund(TransactionComplete, amount, patientName));
        }

        public TransactionReceiptResponse DoManualRefund(decimal amount, string patientName)
        {
            return DoManualTransaction(() => PaymentCardTerminal.DoManualRefund(TransactionComplete, amount, patientName));
        }

        /// <summary>
        /// Ready callback shared by the connection check, initialization and every action; clearing
        /// the flag is what releases the spin in DoTerminalAction.
        /// </summary>
        void TerminalIsReady(object sender, EventArgs e)
        {
            waitingForTerminalResponse = false;
        }

        void KeyExchangeComplete(object sender, KeyExchangeCompleteEventArgs e)
        {
            keyExchangeResponse = e.Response;
        }

        void TransactionComplete(object sender, TransactionCompleteEventArgs e)
        {
            response = e.Response;
        }

        /// <summary>
        /// Runs the action to completion and returns the transaction response field. The purchase
        /// and refund methods use this and DoManualTransaction alike, and their exceptions
        /// propagate to the caller.
        /// </summary>
        private TransactionReceiptResponse DoTransaction(Action terminalAction)
        {
            DoTerminalAction(terminalAction);
            return response;
        }

        private TransactionReceiptResponse DoManualTransaction(Action terminalAction)
        {
            DoTerminalAction(terminalAction);
            return response;
        }

        public TransactionReceiptResponse DoVoid(decimal amount, string orderId, string transactionNumber)
        {
            // These guard checks throw InvalidOperationException before the try, so the exception
            // reaches the caller; for example, amount 0, an empty orderId or a terminal not in
            // Ready status all throw.
            if (amount == 0 || String.IsNullOrEmpty(orderId) || String.IsNullOrEmpty(transactionNumber)
                || (PaymentCardTerminal.Status != TerminalStatus.Ready))
            {
                throw new InvalidOperationException();
            }


            log.Info(string.Format("Attempting to run void for order id [{0}] and transaction number [{1}] for amount [{2}]",
                orderId, transactionNumber, amount));

            try
            {
                DoTerminalAction(() => PaymentCardTerminal.DoVoid(TransactionComplete, amount, orderId, transactionNumber));
                log.Info(string.Format("Void has completed with response result [{0}]", response.ResultType));
                return response;
            }
            catch (Exception e)
            {
                log.Error(string.Format("Void has failed with exception [{0}]", e));
                // Failures during the void are logged and returned as a new, empty
                // TransactionReceiptResponse rather than rethrown.
                return new TransactionReceiptResponse();
            }
        }

        public TransactionReceiptResponse DoPreAuthorization(PatientData patientData)
        {
            // Status is checked before patientData, so a terminal that is not ready throws the
            // exception without a message even when patientData is null.
            if (PaymentCardTerminal.Status != TerminalStatus.Ready)
            {
                throw new InvalidOperationException();
            }
            if (patientData == null)
            {
                throw new InvalidOperationException("Invalid patient data.");
            }

            log.Info("Attempting to run a PreAuthorization for amount [$2.00]");

            try
            {
                DoTerminalAction(() => PaymentCardTerminal.DoPreAuthorization(TransactionComplete, 2.0M, patientData));
                log.Info(string.Format("PreAuthorization has completed with response result [{0}]", response.ResultType));
                return response;
            }
            catch (Exception e)
            {
                log.Error(string.Format("PreAuthorization has failed with exception [{0}]", e));
                return new TransactionReceiptResponse();
            }
        }

        private void DoTerminalAction(Action terminalAction)
        {
            // Set before the action starts, so a ready callback raised during terminalAction is
            // not overwritten afterwards.
            waitingForTerminalResponse = true;
            terminalAction();
            // No timeout is given, so the call returns only after TerminalIsReady clears the flag;
            // if terminalAction throws, the wait is skipped.
            SpinWait.SpinUntil(() => waitingForTerminalResponse == false);
        }
    }
}
