/*
 * Drives a Moneris card terminal through IEvtedorTerminalWrapper and reports results as events.
 * The first connection or port change loads settings once and fixes the host, credentials,
 * timeouts and COM port. Every terminal command runs on a worker thread that is bounded by a
 * timeout. Results come back through ready and receipt callbacks subscribed on the wrapper, and
 * are passed on to handlers supplied by the caller. The Status field, the timeout and port fields
 * and the event fields are shared across calls, and each public call replaces the handler it
 * needs.
 */
using System;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Core.Terminal;
using Newtonsoft.Json;
using Evtedor;
using System.Threading;
using System.Text.RegularExpressions;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Newtonsoft.Json.Serialization;

namespace Brivino.Pos.Moneris.Terminals
{
    /// <summary>
    /// Each public call assigns its caller's handler straight to the matching event field instead
    /// of adding to it, so only the most recent handler is notified.
    /// </summary>
    public class Ipp320Terminal : IPaymentCardTerminal
    {
        private readonly IEvtedorTerminalWrapper evtedorTerminalWrapper;

        /// <summary>
        /// Set once by ConfigureTerminalConstants. DoVoid and DoPreAuthorization refuse to run
        /// until it is true.
        /// </summary>
        private bool isTerminalConfigured;
        /// <summary>
        /// These three values come from local settings. They are passed to Thread.Join and
        /// Thread.Sleep, so they are read as milliseconds.
        /// </summary>
        private int commandTimeout;
        private int connectionTimeout;
        private int initializeWaitTime;
        /// <summary>
        /// This holds null until settings are loaded. Before that, any non-null port passed to
        /// ChangeComPort counts as a change.
        /// </summary>
        private string connectToComPort;

        /// <summary>
        /// These are passed to FormatForManualCardEntry. Manual entry becomes the "M" flag, and
        /// card-present entry becomes null.
        /// </summary>
        private const bool IsNotManualCardEntry = false;
        private const bool IsManualCardEntry = true;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(Ipp320Terminal));
        private readonly IMerchantHostSettingsDao merchantHostSettingsDao;
        private readonly EvtedorTerminalReceiptConverter evtedorTerminalReceiptConverter;
        private readonly ILocalMonerisSettingsService localMonerisSettingsService;
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;

        /// <summary>
        /// Busy is set while a check, key exchange, initialize, void or pre-authorization runs.
        /// Unknown is set on any failure or port change. Ready is set only by the ready callback or
        /// a successful serial-number check.
        /// </summary>
        public TerminalStatus Status { get; private set; }

        public event EventHandler TerminalIsReady;
        public event EventHandler<KeyExchangeCompleteEventArgs> KeyExchangeComplete;
        public event EventHandler<TransactionCompleteEventArgs> TransactionComplete;

        public Ipp320Terminal(IGlobalMonerisSettingsService globalMonerisSettingsService, ILocalMonerisSettingsService localMonerisSettingsService,
            IEvtedorTerminalWrapper evtedorTerminalWrapper, ResponseMessagesService responseMessagesService, IMerchantHostSettingsDao merchantHostSettingsDao)
        {
            log.Info("Creating new terminal...");

            Status = TerminalStatus.Unknown;
            isTerminalConfigured = false;

            this.merchantHostSettingsDao = merchantHostSettingsDao;
            this.evtedorTerminalWrapper = evtedorTerminalWrapper;
            this.localMonerisSettingsService = localMonerisSettingsService;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
            // Only the transaction path uses this instance. Key exchange receipts go through the
            // converter's static method instead.
            evtedorTerminalReceiptConverter = new EvtedorTerminalReceiptConverter(responseMessagesService);

            log.Info("Creating new terminal completed");
        }

        /// <summary>
        /// The order matters. Settings must be loaded first so that connectToComPort and
        /// commandTimeout hold values before the attach. The ready callback is subscribed after the
        /// attach.
        /// </summary>
        private void PrepareTerminalForConnection(EventHandler terminalIsReady)
        {
            PrepareTerminalIfFirstTimeUse();
            TerminalIsReady = terminalIsReady;
            ConnectTerminalToComPort();
            ConfigureTerminalReadyCallback();
        }

        private void PrepareTerminalIfFirstTimeUse()
        {
            if (!isTerminalConfigured)
            {
                ConfigureTerminalConstants();
                ConfigureTerminalSettings();
            }
        }

        /// <summary>
        /// Wrapper CommandTimeout and PromptTimeout are fixed here. They are separate from the
        /// commandTimeout field that bounds how long DoTerminalActionWithTimeOut waits.
        /// </summary>
        private void ConfigureTerminalConstants()
        {
            evtedorTerminalWrapper.TerminalLanguage = Language.English;
            evtedorTerminalWrapper.Tip = false;

            evtedorTerminalWrapper.CommandTimeout = 30;
            evtedorTerminalWrapper.PromptTimeout = 60;

            isTerminalConfigured = true;
        }

        private void ConfigureTerminalSettings()
        {
            log.Info("Configuring terminal settings...");
            var localMonerisSettings = localMonerisSettingsService.GetLocalMonerisSettings();
            var globalMonerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            ConfigureTerminalSettings(globalMonerisSettings, localMonerisSettings);
            log.Info("Configuring terminal settings completed");
        }

        /// <summary>
        /// The port is only stored here. Attaching happens later in ConnectTerminalToComPort.
        /// </summary>
        private void ConfigureTerminalSettings(GlobalMonerisSettings globalMonerisSettings, LocalMonerisSettings localMonerisSettings)
        {
            ConfigureTerminalHost();
            ConfigureTerminalTimeouts(localMonerisSettings);
            ConfigureTerminalApiTokenAndStoreId(globalMonerisSettings);
            ConfigureComPort(localMonerisSettings.ComPort);
        }

        private void ConfigureTerminalHost()
        {
            var merchantHostSettings = merchantHostSettingsDao.Load();
            evtedorTerminalWrapper.Host = merchantHostSettings.Host;
            log.Info("Terminal configured for host [" + evtedorTerminalWrapper.Host + "]");
        }

        private void ConfigureTerminalTimeouts(LocalMonerisSettings localMonerisSettings)
        {
            commandTimeout = localMonerisSettings.CommandTimeout;
            connectionTimeout = localMonerisSettings.ConnectionTimeout;
            initializeWaitTime = localMonerisSettings.InitializeWaitTime;

            log.Info(string.Format("Terminal configured with command timeout of [{0}] and a connection timeout of [{1}] and an initialize wait time of [{2}]",
                                        commandTimeout, connectionTimeout, initializeWaitTime));
        }

        private void ConfigureTerminalApiTokenAndStoreId(GlobalMonerisSettings settings)
        {
            evtedorTerminalWrapper.StoreId = settings.StoreId;
            evtedorTerminalWrapper.ApiToken = settings.ApiToken;
        }

        private void ConfigureComPort(string comPort)
        {
            connectToComPort = comPort;
        }

        /// <summary>
        /// SpedCommPort is set before the attach call, and both use the same port. The attach runs
        /// under commandTimeout, so a hung attach raises TerminalTimeoutException. That exception
        /// is logged and rethrown like any other failure.
        /// </summary>
        private void ConnectTerminalToComPort()
        {
            try
            {
                evtedorTerminalWrapper.SpedCommPort = connectToComPort;
                DoTerminalActionWithTimeOut(() => evtedorTerminalWrapper.SpedAttachNewInstance(connectToComPort), commandTimeout);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Attaching to terminal on [{0}] failed with [{1}]", connectToComPort, ex));
                throw;
            }

            log.Info("Terminal configured for port [" + connectToComPort + "] and has attached to [" + evtedorTerminalWrapper.SpedCommPort + "]");
        }
        /// <summary>
        /// The terminal must already be attached, because this reads its serial number. The serial
        /// is then looked up in the global TerminalIds table.
        /// </summary>
        public void ConfigureTerminalEcrId()
        {
            var ecrId = GetEcrIdForTerminal(globalMonerisSettingsService.GetGlobalMonerisSettings().TerminalIds);
            SetTerminalEcrId(ecrId);
        }

        private void SetTerminalEcrId(string ecrId)
        {
            log.Info("Configuring terminal with ECR id...");
            evtedorTerminalWrapper.EcrId = ecrId;
            log.Info("Terminal configured with ECR id [" + evtedorTerminalWrapper.EcrId + "]");
        }
        private string GetEcrIdForTerminal(TerminalIds terminalIds)
        {
            var serialNumber = GetSerialNumber();
            var ecrId = terminalIds.GetEcrId(serialNumber);
            // A serial with no entry, or with an empty entry, stops the setup with
            // InvalidEcrIdException. No ECR id is set on the wrapper in that case.
            if (string.IsNullOrEmpty(ecrId))
            {
                log.Error("Terminal with serial number [" + serialNumber + "] does not have an associated ECR id configured");
                throw new InvalidEcrIdException();
            }
            return ecrId;
        }

        /// <summary>
        /// comPort must not be null, because Equals is called on it. Passing the current port does
        /// nothing at all.
        /// </summary>
        public void ChangeComPort(string comPort)
        {
            if (DoesComPortNeedsToBeUpdated(comPort))
            {
                // On first use this also loads the port from settings. The log line then shows the
                // configured port as the old value, and ConfigureComPort overwrites it with the
                // requested one.
                PrepareTerminalIfFirstTimeUse();
                log.Info("Terminal attached to " + evtedorTerminalWrapper.SpedCommPort + ", changing the COM port from [" + connectToComPort + "] to [" + comPort + "]");
                // All callbacks are dropped and nothing is re-subscribed here. Ready notifications
                // resume only after CheckConnectionToTerminal runs ConfigureTerminalReadyCallback
                // again.
                UnsubscribeAllEvents();
                Status = TerminalStatus.Unknown;
                ConfigureComPort(comPort);
                ConnectTerminalToComPort();
            }
        }

        private bool DoesComPortNeedsToBeUpdated(string comPort)
        {
            return !comPort.Equals(connectToComPort);
        }

        /// <summary>
        /// Unsubscribing before subscribing keeps the handler from being attached twice when
        /// connection checks repeat, so each ready signal fires once.
        /// </summary>
        private void ConfigureTerminalReadyCallback()
        {
            UnsubscribeTerminalReadyHandlers();
            evtedorTerminalWrapper.SubscribeTerminalReadyHandler(EvtedorTerminalIsReady);
        }

        /// <summary>
        /// The wrapper has one receipt-ready event for both key exchange and transactions. Clearing
        /// both handlers first means each receipt is converted by exactly one path, the one chosen
        /// by the last Configure call.
        /// </summary>
        private void ConfigureTerminalForExchange()
        {
            UnsubscribeReceiptReadyHandlers();
            evtedorTerminalWrapper.SubscribeReceiptReadyHandler(EvtedorKeyExchangeComplete);
        }

        private void ConfigureTerminalForTransaction()
        {
            UnsubscribeReceiptReadyHandlers();
            evtedorTerminalWrapper.SubscribeReceiptReadyHandler(EvtedorTransactionComplete);
        }

        private void UnsubscribeReceiptReadyHandlers()
        {
            evtedorTerminalWrapper.UnsubscribeReceiptReadyHandler(EvtedorTransactionComplete);
            evtedorTerminalWrapper.UnsubscribeReceiptReadyHandler(EvtedorKeyExchangeComplete);
        }

        private void UnsubscribeTerminalReadyHandlers()
        {
            evtedorTerminalWrapper.UnsubscribeTerminalReadyHandler(EvtedorTerminalIsReady);
        }

        private void UnsubscribeAllEvents()
        {
            UnsubscribeTerminalReadyHandlers();
            UnsubscribeReceiptReadyHandlers();
        }

        /// <summary>
        /// The attach and subscription always run. The serial-number check then runs only when
        /// Status is not Unknown.
        /// </summary>
        public void CheckConnectionToTerminal(EventHandler terminalIsReady)
        {
            log.Info("Checking connection to terminal...");
            PrepareTerminalForConnection(terminalIsReady);
            // Status is still Disconnected right after PrepareTerminalForConnection unless
            // EvtedorTerminalIsReady has already fired. In that case the serial-number check is
            // skipped and only the ready callback can change the status.
            if (Status != TerminalStatus.Unknown)
            {
                // For example, if the ready callback already set Ready, this sets Busy. It then
                // sets Ready or Unknown depending on whether the terminal returns a non-empty
                // serial.
                CheckConnectionToEvtedorTerminal();
            }

            // The result is reported only through Status and the log. A terminal that has not
            // signalled ready is logged as not connected, without any exception.
            log.Info(Status == TerminalStatus.Ready ? "Terminal is connected" : "Terminal is not connected");
        }

        private void CheckConnectionToEvtedorTerminal()
        {
            try
            {
                Status = TerminalStatus.Busy;
                bool serialNumberExists = !string.IsNullOrEmpty(GetSerialNumber());
                // An empty serial means the terminal answered without data. It ends in Unknown
                // rather than an exception.
                Status = serialNumberExists ? TerminalStatus.Ready : TerminalStatus.Unknown;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Checking the connection with the terminal has failed with exception: [{0}]", ex));
                Status = TerminalStatus.Unknown;
                throw;
            }
        }
        public string GetSerialNumber()
        {
            log.Info("Requesting serial number from terminal...");
            var serialNumber = EvtedorRetrieveSerialNumber();
            log.Info("Serial number retrieved is [" + serialNumber + "]");

            return serialNumber;
        }

        /// <summary>
        /// serialNumber is written on the worker thread. It is read only after Join succeeds, so a
        /// timeout or a thrown exception never returns the initial empty string. Empty comes back
        /// only if the wrapper itself returns empty.
        /// </summary>
        private string EvtedorRetrieveSerialNumber()
        {
            var serialNumber = "";
            DoTerminalActionWithTimeOut(() => serialNumber = evtedorTerminalWrapper.SpedRetrieveSerialNumber(), commandTimeout);
            return serialNumber;
        }

        /// <summary>
        /// The store id, token and ECR id given here override the values loaded from settings. The
        /// wrapper keeps them for later transactions.
        /// </summary>
        public void DoKeyExchange(EventHandler terminalIsReady, EventHandler<KeyExchangeCompleteEventArgs> keyExchangeComplete, string storeId, string apiToken,
            string ecrId)
        {
            log.Info("Run KeyExchange....");
            TerminalIsReady = terminalIsReady;
            KeyExchangeComplete = keyExchangeComplete;
            evtedorTerminalWrapper.StoreId = storeId;
            evtedorTerminalWrapper.ApiToken = apiToken;
            SetTerminalEcrId(ecrId);
            DoKeyExchangeOnTerminal();
        }

        /// <summary>
        /// The receipt handler is switched before the exchange starts, so the resulting receipt
        /// reaches EvtedorKeyExchangeComplete. Status stays Busy after a successful request until
        /// another call changes it.
        /// </summary>
        private void DoKeyExchangeOnTerminal()
        {
            try
            {
                Status = TerminalStatus.Busy;
                ConfigureTerminalForExchange();
                DoTerminalActionWithTimeOut(() => evtedorTerminalWrapper.KeyExchange(), commandTimeout);
                log.Info("KeyExchange request complete");
            }
            catch (Exception ex)
            {
                log.Error(string.Format("KeyExchange has failed with exception: [{0}]", ex));
                Status = TerminalStatus.Unknown;
                throw;
            }
        }

        public void Initialize(EventHandler terminalIsReady)
        {
            log.Info("Initialize terminal....");
            TerminalIsReady = terminalIsReady;
            InitializeTerminal();
        }

        private void InitializeTerminal()
        {
            try
            {
                Status = TerminalStatus.Busy;
                // The sleep runs inside the worker, so the limit adds the two values. For example,
                // initializeWaitTime 2000 and connectionTimeout 5000 gives a 7000 ms limit, which
                // leaves the full connection budget for Initialize itself.
                DoTerminalActionWithTimeOut(() => { Thread.Sleep(initializeWaitTime); evtedorTerminalWrapper.Initialize(); }, connectionTimeout + initializeWaitTime);
                log.Info("Initialize terminal request complete");
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Initialize terminal has failed with exception: [{0}]", ex));
                Status = TerminalStatus.Unknown;
                throw;
            }
        }

        public void CloseConnection()
        {
            evtedorTerminalWrapper.Close();
            log.Info("Closed connection with terminal");
        }

        /// <summary>
        /// This runs from the wrapper's ready callback. It sets Ready before notifying, so a
        /// handler that reads Status sees Ready.
        /// </summary>
        private void EvtedorTerminalIsReady()
        {
            log.Info("Evtedor Terminal is ready");
            Status = TerminalStatus.Ready;
            TerminalIsReady?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only PatientData is handled. Any other receipt type returns without sending anything and
        /// without assigning the handler, so no completion event follows.
        /// </summary>
        public void DoPurchase(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, NamedReceiptBase namedReceiptEntity)
        {
            if (namedReceiptEntity is PatientData patientData)
            {
                TransactionComplete = transactionComplete;
                DoPurchase(GenerateOrderId(), FormatAmount(amount), FormatPatientName(patientData.PatientName), FormatZip(patientData.ZipCode),
                    IsNotManualCardEntry);
            }
        }

        public void DoManualPurchase(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, NamedReceiptBase namedReceiptEntity)
        {
            if (namedReceiptEntity is PatientData patientData)
            {
                TransactionComplete = transactionComplete;
                DoPurchase(GenerateOrderId(), FormatAmount(amount), FormatPatientName(patientData.PatientName), FormatZip(patientData.ZipCode),
                    IsManualCardEntry);
            }
        }

        public void DoRefund(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, string patientName)
        {
            TransactionComplete = transactionComplete;
            DoRefund(GenerateOrderId(), FormatAmount(amount), FormatPatientName(patientName), IsNotManualCardEntry);
        }

        public void DoManualRefund(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, string patientName)
        {
            TransactionComplete = transactionComplete;
            DoRefund(GenerateOrderId(), FormatAmount(amount), FormatPatientName(patientName), IsManualCardEntry);
        }

        private static string GenerateOrderId()
        {
            return OrderIdGenerator.GenerateOrderId();
        }

        /// <summary>
        /// F2 rounds to two decimals in the current culture, for example 12.5m becomes "12.50" and
        /// 3.456m becomes "3.46".
        /// </summary>
        private static string FormatAmount(decimal amount)
        {
            return amount.ToString("F2");
        }

        /// <summary>
        /// Null becomes empty, and longer names are cut to their first 20 characters.
        /// </summary>
        private string FormatPatientName(string patientName)
        {
            patientName = patientName ?? string.Empty;
            if (patientName.Length > 20)
            {
                patientName = patientName.Substring(0, 20);
            }
            return patientName;
        }
        /// <summary>
        /// Only digits are kept. Nine digits are returned whole, five to eight digits are cut to
        /// five, and fewer than five give empty. For example, "12345-6789" gives "123456789",
        /// "123456" gives "12345", and "A1B 2C3" gives "123", which becomes empty.
        /// </summary>
        public static string  FormatZip(string zipCode)
        {
            var strippedZip = zipCode == null ? string.Empty : StripAllNonDigitsFromZip(zipCode);

            if (strippedZip.Length == 9)
            {
                return strippedZip;
            }

            if (strippedZip.Length >= 5)
            {
                return strippedZip.Substring(0, 5);
            }

            return string.Empty;
        }

        public static string StripAllNonDigitsFromZip(string zipCode)
        {
            return Regex.Replace(zipCode, @"\D", string.Empty);
        }

        /// <summary>
        /// Refunds do not change Status. The completion arrives later through
        /// EvtedorTransactionComplete.
        /// </summary>
        private void DoRefund(string orderId, string formattedAmount, string formattedPatientName, bool isManualCardEntry)
        {
            log.Info("Sending refund request for [" + formattedAmount + "] with order id [" + orderId + "]");
            ConfigureTerminalForTransaction();
            DoTerminalActionWithTimeOut(() => evtedorTerminalWrapper.IndRefund(orderId, formattedAmount, FormatForManualCardEntry(isManualCardEntry), formattedPatientName),
                                                commandTimeout);
            log.Info("Refund request complete");
        }

        private void DoPurchase(string orderId, string formattedAmount, string formattedPatientName, string zipCode, bool isManualCardEntry)
        {
            log.Info("Sending purchase request for [" + formattedAmount + "] with order id [" + orderId + "]");
            ConfigureTerminalForTransaction();
            // The empty string fills the argument between the patient name and the zip code.
            DoTerminalActionWithTimeOut(() => evtedorTerminalWrapper.Purchase(orderId, formattedAmount, FormatForManualCardEntry(isManualCardEntry), formattedPatientName, "", zipCode),
                                          commandTimeout);
            log.Info("Purchase request complete");
        }

        private static string FormatForManualCardEntry(bool isManualCardEntry)
        {
            return !isManualCardEntry ? null : "M";
        }

        /// <summary>
        /// The order is convert, log, check the ECR id, then notify, so the ECR id check finishes
        /// before the caller hears about the result.
        /// </summary>
        private void EvtedorTransactionComplete(TerminalReceipt receipt)
        {
            var response = evtedorTerminalReceiptConverter.ConvertToTransactionReceiptResponse(receipt);
            LogTerminalReceipt("Evtedor Transaction is complete with receipt:", receipt, WriteToLogType(response.ResultType));
            RemoveEcrIdIfInvalid(receipt);
            TransactionComplete?.Invoke(this, new TransactionCompleteEventArgs { Response = response });
        }

        /// <summary>
        /// Any failure in the ECR id check is logged and swallowed, so the transaction result is
        /// still delivered.
        /// </summary>
        private void RemoveEcrIdIfInvalid(TerminalReceipt receipt)
        {
            try
            {
                TryToRemoveEcrIdIfInvalid(receipt.RefNum);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to validate ECR id from receipt with exception [{0}]", ex));
            }
        }

        /// <summary>
        /// The first eight characters of the receipt reference are compared with the configured ECR
        /// id. For example, a RefNum starting "11112222" while EcrId is "33334444" removes
        /// "33334444" from the settings.
        /// </summary>
        private void TryToRemoveEcrIdIfInvalid(string receiptRefNum)
        {
            if (IsReceiptRefNumValid(receiptRefNum))
            {
                var ecrId = ParseEcrIdFromReceiptRefNum(receiptRefNum);
                if (evtedorTerminalWrapper.EcrId != ecrId)
                {
                    RemoveEcrIdFromTerminalIds(ecrId);
                }
            }
        }

        private static bool IsReceiptRefNumValid(string receiptRefNum)
        {
            return !string.IsNullOrEmpty(receiptRefNum);
        }

        /// <summary>
        /// A reference shorter than eight characters makes Substring throw. That exception is
        /// caught in RemoveEcrIdIfInvalid.
        /// </summary>
        private static string ParseEcrIdFromReceiptRefNum(string receiptRefNum)
        {
            return receiptRefNum.Substring(0, 8);
        }
        private void RemoveEcrIdFromTerminalIds(string ecrId)
        {
            log.Error("Terminal has been keyed with ECR id [" + ecrId + "] but has been configured for ECR id [" + evtedorTerminalWrapper.EcrId + "]");
            var localSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            // This removes the configured ECR id (evtedorTerminalWrapper.EcrId), not the one parsed
            // from the receipt. The change is saved to global settings straight away.
            localSettings.TerminalIds.RemoveByEcrId(evtedorTerminalWrapper.EcrId);
            globalMonerisSettingsService.SaveGlobalMonerisSettings(localSettings);
            log.Error("The ECR id [" + evtedorTerminalWrapper.EcrId + "] has been removed from the terminal ids in global settings");
        }
        /// <summary>
        /// Unlike transactions, there is no ECR id check here. The event is raised with a null
        /// sender.
        /// </summary>
        private void EvtedorKeyExchangeComplete(TerminalReceipt receipt)
        {
            var response = EvtedorTerminalReceiptConverter.ConvertToKeyExchangeResponse(receipt);
            LogTerminalReceipt("Evtedor KeyExchange is complete with receipt:", receipt, WriteToLogType(response.Result));
            KeyExchangeComplete?.Invoke(null, new KeyExchangeCompleteEventArgs { Response = response });
        }

        private LogType WriteToLogType(TransactionResultType resultType)
        {
            return resultType == TransactionResultType.Error ? LogType.Error : LogType.Info;
        }

        private LogType WriteToLogType(KeyExchangeResponse.KeyExchangeResult result)
        {
            return result == KeyExchangeResponse.KeyExchangeResult.Error ? LogType.Error : LogType.Info;
        }

        /// <summary>
        /// The receipt is logged as indented JSON through TerminalReceiptSerializeContractResolver.
        /// Error results go to the error log and all others to the info log.
        /// </summary>
        private void LogTerminalReceipt(string header, TerminalReceipt receipt, LogType logType)
        {
            var serializerSettings = new JsonSerializerSettings { ContractResolver = new TerminalReceiptSerializeContractResolver() };
            var receiptString = header + " [" + JsonConvert.SerializeObject(receipt, Formatting.Indented, serializerSettings) + "]";
            if (logType == LogType.Error)
            {
                log.Error(receiptString);
            }
            else
            {
                log.Info(receiptString);
            }
        }

        /// <summary>
        /// This runs a wrapper call on its own named thread and waits at most the given number of
        /// milliseconds. On timeout it throws TerminalTimeoutException and the worker is left
        /// running. Otherwise, any exception from the call is rethrown on the caller's thread.
        /// </summary>
        private static void DoTerminalActionWithTimeOut(Action terminalAction, int timeout)
        {
            Exception caughtException = null;
            var terminalActionThread = new Thread(() =>
                {
                    try
                    {
                        terminalAction();
                    }
                    catch (Exception ex)
                    {
                        // Only the worker writes this, and only the caller reads it, after Join
                        // has returned true.
                        caughtException = ex;
                    }
                })
            { Name = "TerminalAction" };
            terminalActionThread.Start();
            if (!terminalActionThread.Join(timeout))
            {
                throw new TerminalTimeoutException();
            }
            if (caughtException != null)
            {
                throw caughtException;
            }
        }

        private enum LogType
        {
            Info = 0,
            Error = 1
        }

        /// <summary>
        /// This requires an earlier settings load, such as a connection check. Failures reset
        /// Status to Unknown and rethrow. The void is always sent with the "M" entry flag.
        /// </summary>
        public void DoVoid(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, string orderId, string transactionNumber)
        {
            if (!isTerminalConfigured)
            {
                throw new InvalidOperationException();
            }

            try
            {
                Status = TerminalStatus.Busy;
                TransactionComplete = transactionComplete;
                ConfigureTerminalForTransaction();
                DoTerminalActionWithTimeOut(() => evtedorTerminalWrapper.PurchaseCorrection(orderId, transactionNumber, FormatAmount(amount), FormatForManualCardEntry(true)),
                    commandTimeout);
            }
            catch
            {
                Status = TerminalStatus.Unknown;
                throw;
            }
        }

        /// <summary>
        /// The name and zip are passed as given, without the 20-character cut or FormatZip. A null
        /// patientData fails inside the worker, and that failure is rethrown here.
        /// </summary>
        public void DoPreAuthorization(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, PatientData patientData)
        {
            if (!isTerminalConfigured)
            {
                throw new InvalidOperationException();
            }

            try
            {
                Status = TerminalStatus.Busy;
                TransactionComplete = transactionComplete;
                ConfigureTerminalForTransaction();
                DoTerminalActionWithTimeOut(() => evtedorTerminalWrapper.CreditPreauth(GenerateOrderId(), FormatAmount(amount), FormatForManualCardEntry(true), patientData.PatientName, "", patientData.ZipCode),
                                            commandTimeout);
            }
            catch
            {
                Status = TerminalStatus.Unknown;
                throw;
            }
        }
    }
}
