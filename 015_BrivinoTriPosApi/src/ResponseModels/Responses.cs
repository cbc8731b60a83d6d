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
    }

    public class ApiError
    {
        public string UserMessage { get; set; }
        public string DeveloperMessage { get; set; }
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
    public class TransactionResponse : BaseResponse
    {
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
    }

    public class SaleResponse : TransactionResponse
    {
        public decimal ApprovedAmount { get; set; }
    }

    public class RefundResponse : TransactionResponse { }
    public class ReturnResponse : TransactionResponse { }
    public class ReversalResponse : TransactionResponse { }
    public class VoidResponse : TransactionResponse { }
    public class AuthorizationResponse : SaleResponse { }

    /// <summary>
    /// A configured lane (terminal) of triPOS.
    /// </summary>
    public class BaseLane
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
    }

    public class CreateLaneResponse : BaseResponse
    {
        public int LaneId { get; set; }
    }

    public class UpdateLaneResponse : BaseResponse
    {
        public int LaneId { get; set; }
        public bool LaneUpdated { get; set; }
    }

    public class DeleteLaneResponse : BaseResponse
    {
        public string Message { get; set; }
        public bool LaneDeleted { get; set; }
    }

    public class CloudLaneResponse : BaseResponse
    {
        public int LaneId { get; set; }
        public string Description { get; set; }
        public string ConnectionStatus { get; set; }
    }

    public class ActivationCodeResponse : BaseResponse
    {
        public string ActivationCode { get; set; }
    }

    public class IdleMessageResponse : BaseResponse { }
    public class StatusResponse : BaseResponse { }
    public class SignatureResponse : BaseResponse { }

    public class GetLaneSignatureResponse : BaseResponse
    {
        public Signature Signature { get; set; }
    }
}
