/*
 * Read-only view of the twelve receipt fields the gateway service writes to its log;
 * MonerisGatewayReceipt implements it.
 */
namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    public interface IMonerisGatewayReceipt
    {
        string Message { get; }
        string ReferenceNum { get; }
        string TransDate { get; }
        string TransTime { get; }
        string TransAmount { get; }
        string TransType { get; }
        string CardType { get; }
        string ReceiptId { get; }
        string TxnNumber { get; }
        string AuthCode { get; }
        string ResponseCode { get; }
        string Iso { get; }
    }
}
