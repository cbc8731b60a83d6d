/*
 * Declares a terminal client: connection settings as read-write properties, paired
 * subscribe/unsubscribe calls for terminal-ready and receipt-ready handlers, and serial-port,
 * key-exchange, lifecycle and transaction calls. No transaction method returns a value; the
 * handlers are the only outbound channel declared here.
 */
using Evtedor;

namespace Brivino.Pos.Moneris.Terminals
{
    public interface IEvtedorTerminalWrapper
    {
        /// <summary>
        /// Each Subscribe call has an Unsubscribe counterpart taking the same delegate type.
        /// </summary>
        void SubscribeTerminalReadyHandler(TerminalReadyHandler readyHandler);
        void UnsubscribeTerminalReadyHandler(TerminalReadyHandler readyHandler);
        void SubscribeReceiptReadyHandler(ReceiptReadyHandler receiptReadyHandler);
        void UnsubscribeReceiptReadyHandler(ReceiptReadyHandler receiptReadyHandler);
        string Host { get; set; }
        string StoreId { get; set; }
        string ApiToken { get; set; }
        string SpedCommPort { get; set; }
        string EcrId { get; set; }
        bool Tip { get; set; }
        int CommandTimeout { get; set; }
        int PromptTimeout { get; set; }
        Language TerminalLanguage { get; set; }
        /// <summary>
        /// Receives the port as an argument, apart from the SpedCommPort property.
        /// </summary>
        void SpedAttachNewInstance(string comPort);
        string SpedRetrieveSerialNumber();
        void KeyExchange();
        void Initialize();
        void Close();
        /// <summary>
        /// Amounts and card numbers travel as strings in every transaction method.
        /// </summary>
        void IndRefund(string orderId, string amount, string creditCardNumber, string patientName);
        void Purchase(string orderId, string amount, string creditCardNumber, string patientName, string address, string zipCode);
        void PurchaseCorrection(string orderId, string transactionNumber, string amount, string creditCardNumber);
        void CreditPreauth(string orderId, string amount, string creditCardNumber, string patientName, string address, string zipCode);
    }
}
