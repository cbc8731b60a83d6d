using System.Collections.Generic;

namespace Brivino.TriPos.Api.ResponseModels
{
    /// <summary>
    /// Fields every triPOS reply may carry: errors, warnings and the exception text of a failed
    /// request.
    /// </summary>
    public class BaseResponse
    {
        public List<ApiError> Errors { get; set; }
        public List<ApiError> Warnings { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionType { get; set; }
        public string Message { get; set; }
    }

    public class ApiError
    {
        public string UserMessage { get; set; }
        public string DeveloperMessage { get; set; }
        public string ExceptionMessage { get; set; }
    }

    /// <summary>
    /// Processor's and host's answer to a card transaction.
    /// </summary>
    public class Processor
    {
        public ExpressResponseCode ExpressResponseCode { get; set; }
        public string ExpressResponseMessage { get; set; }
        public HostResponseCode HostResponseCode { get; set; }
        public string HostResponseMessage { get; set; }
    }

    public class Signature
    {
        public SignatureStatusCode SignatureStatusCode { get; set; }
        public SignatureFormats SignatureFormat { get; set; }
        public byte[] SignatureData { get; set; }
    }

    /// <summary>
    /// Result of a card transaction, from triPOS (JSON) or built from an Express reply.
    /// </summary>
    public class BaseTransactionResponse : BaseResponse
    {
        public BaseTransactionResponse() { }

        /// <summary>
        /// Copies every field of another transaction's reply, e.g. a reversal reported as a void.
        /// </summary>
        public BaseTransactionResponse(BaseTransactionResponse other)
        {
            foreach (var property in typeof(BaseTransactionResponse).GetProperties())
            {
                property.SetValue(this, property.GetValue(other));
            }
        }

        public Processor ProcessorResponse { get; set; }
        public string TransactionId { get; set; }
        public string CardLogo { get; set; }
        public bool IsApproved { get; set; }
        public StatusCode StatusCode { get; set; }
        public string TransactionDateTime { get; set; }
        public string Type { get; set; }
        public string PaymentType { get; set; }
        public string BinValue { get; set; }
        public string ApprovalNumber { get; set; }
        public decimal TotalAmount { get; set; }
        public string AccountNumber { get; set; }
        public string OrderId { get; set; }
        public string EntryMode { get; set; }
        public bool PinVerified { get; set; }
        public Signature Signature { get; set; }
        public Emv Emv { get; set; }
    }

    /// <summary>
    /// Chip (EMV) data of a card transaction; null when the card was not read by its chip.
    /// </summary>
    public class Emv
    {
        public string ApplicationIdentifier { get; set; }
        public string ApplicationLabel { get; set; }
        public string ApplicationPreferredName { get; set; }
        public string Cryptogram { get; set; }
    }

    public class SaleResponse : BaseTransactionResponse
    {
        public decimal ApprovedAmount { get; set; }
    }

    public class RefundResponse : BaseTransactionResponse { }
    public class ReturnResponse : BaseTransactionResponse { }
    public class ReversalResponse : BaseTransactionResponse { }
    public class VoidResponse : BaseTransactionResponse
    {
        public VoidResponse() { }
        public VoidResponse(ReversalResponse reversal) : base(reversal) { }
    }
    public class AuthorizationResponse : SaleResponse { }

    /// <summary>
    /// A configured lane (terminal) of triPOS.
    /// </summary>
    public class BaseLane : BaseResponse
    {
        public int LaneId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Set to "Unknown" when the reply names a driver that cannot be read.
        /// </summary>
        public string Driver { get; set; }
    }

    /// <summary>
    /// A lane on a serial (COM port) terminal.
    /// </summary>
    public class SerialLane : BaseLane
    {
        public string TerminalId { get; set; }
        public string TerminalType { get; set; }
        public string IdleScreenMessage { get; set; }
        public string IdleScreenImage { get; set; }
        public bool IsContactlessEmvEntryAllowed { get; set; }
        public bool IsContactlessMsdEntryAllowed { get; set; }
        public bool IsManualEntryAllowed { get; set; }
        public bool IsUnattended { get; set; }
        public Serial Serial { get; set; }
        public Store Store { get; set; }
    }

    /// <summary>
    /// The COM port line settings of a serial lane.
    /// </summary>
    public class Serial
    {
        public string ComPort { get; set; }
        public string BaudRate { get; set; }
        public string DataBits { get; set; }
        public string Handshake { get; set; }
        public string Parity { get; set; }
        public string StopBits { get; set; }
    }

    public class Store
    {
        public decimal TransactionAmountLimit { get; set; }
    }

    /// <summary>
    /// The lanes that the local triPOS service has configured.
    /// </summary>
    public class LanesConfigurationResponse : BaseResponse
    {
        public List<SerialLane> SerialLanes { get; set; }
    }

    /// <summary>
    /// The serial lane as triPOS stored it, or its errors.
    /// </summary>
    public class CreateLaneResponse : SerialLane
    {
        public bool LaneCreated { get; set; }
    }

    public class UpdateLaneResponse : SerialLane
    {
        public bool LaneUpdated { get; set; }
    }

    public class DeleteLaneResponse : BaseResponse
    {
        public bool LaneDeleted { get; set; }
    }

    public class CloudLaneResponse : BaseResponse
    {
        public int LaneId { get; set; }
        public string Description { get; set; }
        public ConnectionStatus ConnectionStatus { get; set; }
        public LaneProfile Profile { get; set; }
        public string ModelNumber { get; set; }
    }

    public class ConnectionStatus
    {
        public string Status { get; set; }
    }

    /// <summary>
    /// What a cloud lane shows while idle.
    /// </summary>
    public class LaneProfile
    {
        public string IdleMessage { get; set; }
    }

    public class ActivationCodeResponse : BaseResponse
    {
        public string ActivationCode { get; set; }
    }

    public class IdleMessageResponse : BaseResponse { }
    public class StatusResponse : BaseResponse { }
    /// <summary>
    /// The lanes that can capture a signature, one link each.
    /// </summary>
    public class SignatureResponse : BaseResponse
    {
        public List<ApiLink> Links { get; set; }
    }

    public class ApiLink
    {
        public string Href { get; set; }
        public string Method { get; set; }
        public string Rel { get; set; }
    }

    public class GetLaneSignatureResponse : BaseResponse
    {
        public Signature Signature { get; set; }
    }
}
