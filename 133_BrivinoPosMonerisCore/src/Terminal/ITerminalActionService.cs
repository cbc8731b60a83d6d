/*
 * Synchronous terminal operations that return receipt responses. The add-card use case holds
 * TerminalSyncRoot, connects, runs one operation and then closes the connection.
 */
namespace Brivino.Pos.Moneris.Core.Terminal
{
    using Brivino.Pos.Entities;
    using Brivino.Pos.Moneris.Core.ConnectToTerminal;

    public interface ITerminalActionService
    {
        /// <summary>
        /// Lock object that callers hold around connect, operation and close.
        /// </summary>
        object TerminalSyncRoot { get; }

        ConnectionResponse ConnectToTerminal();

        void CloseConnectionToTerminal();

        TransactionReceiptResponse DoPurchase(decimal amount, NamedReceiptBase namedReceiptEntity);

        TransactionReceiptResponse DoManualPurchase(decimal amount, NamedReceiptBase namedReceiptEntity);

        TransactionReceiptResponse DoRefund(decimal amount, string patientName);

        TransactionReceiptResponse DoManualRefund(decimal amount, string patientName);

        TransactionReceiptResponse DoVoid(decimal amount, string orderId, string transactionNumber);

        TransactionReceiptResponse DoPreAuthorization(PatientData patientData);
    }
}
