/*
 * Callback-driven payment terminal contract. Each operation takes the handler that receives its
 * readiness or completion instead of returning a result. The same signals are also exposed as
 * events next to a Status property. ConfigureTerminalEcrId, GetSerialNumber, ChangeComPort and
 * CloseConnection are the only plain calls.
 */
namespace Brivino.Pos.Moneris.Core.Terminal
{
    using System;
    using Brivino.Pos.Core.Terminal;
    using Brivino.Pos.Entities;

    public interface IPaymentCardTerminal
    {
        event EventHandler TerminalIsReady;

        event EventHandler<TransactionCompleteEventArgs> TransactionComplete;

        TerminalStatus Status { get; }

        void Initialize(EventHandler terminalIsReady);

        void ConfigureTerminalEcrId();

        string GetSerialNumber();
                
        void DoPurchase(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, NamedReceiptBase namedReceiptEntity);

        void DoManualPurchase(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, NamedReceiptBase namedReceiptEntity);

        void DoRefund(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, string patientName);

        void DoManualRefund(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, string patientName);

        void CheckConnectionToTerminal(EventHandler terminalIsReady);

        /// <summary>
        /// Takes two handlers, one for readiness and one for key exchange completion, plus the
        /// store id, API token and ECR id it needs.
        /// </summary>
        void DoKeyExchange(EventHandler terminalIsReady, EventHandler<KeyExchangeCompleteEventArgs> keyExchangeComplete, string storeId, string apiToken, string ecrId);

        void DoVoid(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, string orderId, string transactionNumber);

        void DoPreAuthorization(EventHandler<TransactionCompleteEventArgs> transactionComplete, decimal amount, PatientData patientData);

        void ChangeComPort(string comPort);

        void CloseConnection();
    }
}
