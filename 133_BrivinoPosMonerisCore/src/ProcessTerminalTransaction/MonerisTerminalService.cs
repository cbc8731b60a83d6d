/*
 * Base flow for a terminal transaction that blocks the caller while showing device status. Execute
 * presets an Error response, starts a worker thread, shows the device status on the calling
 * thread, and joins the worker before returning the response field. The worker announces the
 * connection and takes the terminal service's TerminalSyncRoot lock. It then connects and runs the
 * subclass's transaction when the connection did not fail. It closes the connection in one finally
 * block and the status display in another.
 */
using System;
using System.Threading;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ProcessTerminalTransaction
{
    public abstract class MonerisTerminalService<T>
    {
        protected readonly IDeviceStatusPresenter DeviceStatusPresenter;
        protected ITerminalActionService TerminalService;

        /// <summary>
        /// The thread and the response are per-instance fields shared between Execute and the
        /// worker, so overlapping Execute calls on one instance would overwrite each other's state.
        /// </summary>
        Thread processTransactionThread;
        TransactionReceiptResponse transactionReceiptResponse;

        protected MonerisTerminalService(ITerminalActionService terminalService, IDeviceStatusPresenter deviceStatusPresenter)
        {
            TerminalService = terminalService;
            DeviceStatusPresenter = deviceStatusPresenter;
        }

        public TransactionReceiptResponse Execute(T transactionRequest)
        {
            // Preset so that a transaction that throws, which the worker swallows, still yields an
            // Error response with no message details.
            transactionReceiptResponse = new TransactionReceiptResponse { ResultType = TransactionResultType.Error };
            StartProcessTransactionThread(transactionRequest);
            // The worker calls CloseDeviceStatus on success, failure and exception alike, through
            // its finally block.
            DeviceStatusPresenter.PresentDeviceStatus();
            processTransactionThread.Join();
            return transactionReceiptResponse;
        }

        void StartProcessTransactionThread(T transactionRequest)
        {
            processTransactionThread = new Thread(() =>
            {
                try
                {
                    ProcessTransaction(transactionRequest);
                }
                catch (Exception)
                {
                    // The preset Error response is returned to the caller.
                }
                finally
                {
                    DeviceStatusPresenter.CloseDeviceStatus();
                }
            })
            {
                Name = "Execute"
            };
            processTransactionThread.Start();
        }

        protected abstract void PresentDeviceStatusForTransaction(T transactionRequest);

        void ProcessTransaction(T transactionRequest)
        {
            DeviceStatusPresenter.DeviceConnecting();
            lock (TerminalService.TerminalSyncRoot)
            {
                try
                {
                    ConnectionResponse connectionResponse = ConnectToTerminal();
                    RunTransactionIfConnected(connectionResponse, transactionRequest);
                }
                finally
                {
                    // Closed inside the lock whether or not the connection succeeded or the
                    // transaction threw.
                    TerminalService.CloseConnectionToTerminal();
                }
            }
        }

        protected ConnectionResponse ConnectToTerminal()
        {
            return TerminalService.ConnectToTerminal();
        }

        protected void RunTransactionIfConnected(ConnectionResponse connectionResponse, T transactionRequest)
        {
            // Anything but Error counts as connected, so Success, and its alias Connected, runs
            // the transaction. On Error, the connection's message details are copied into an Error
            // response.
            if (connectionResponse.Result != ConnectionResponse.ConnectionResult.Error)
            {
                PresentDeviceStatusForTransaction(transactionRequest);
                transactionReceiptResponse = RunTransaction(transactionRequest);
            }
            else
            {
                transactionReceiptResponse = new TransactionReceiptResponse
                {
                    ErrorMessageDetails = connectionResponse.ErrorMessageDetails,
                    ResultType = TransactionResultType.Error
                };
            }
        }

        protected abstract TransactionReceiptResponse RunTransaction(T transactionRequest);
    }
}
