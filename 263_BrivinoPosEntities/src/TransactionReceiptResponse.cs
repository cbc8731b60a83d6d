using Brivino.Core.Entities;



namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Transaction Result Type.
    /// </summary>
    public enum TransactionResultType : int
    {
        /// <summary>
        /// Charge was approved.
        /// </summary>
        Approved,

        /// <summary>
        /// Charge was not approved.
        /// </summary>
        NotApproved,

        /// <summary>
        /// Error.
        /// </summary>
        Error,

        // Name that the Moneris parts (Brivino.Pos.Moneris.*) use
        Timeout = 3,
    }



    /// <summary>
    /// Transaction Receipt Response.
    /// </summary>
    public class TransactionReceiptResponse
    {
        public TransactionReceiptResponse() : this(PosProvider.Unassigned)
        {
        }

        public TransactionReceiptResponse(PosProvider posProvider)
        {
            // The response starts as Error, so a path that never sets ResultType reports failure
            // instead of approval.
            this.ResultType = TransactionResultType.Error;
            // A receipt always exists, even on error, tagged with the same provider.
            this.ApprovedReceipt = new CreditCardReceipt(posProvider);
            this.ResponseMessage = string.Empty;
        }



        /// <summary>
        /// Gets or sets the transaction result type.
        /// </summary>
        public TransactionResultType ResultType
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the approved credit card receipt.
        /// </summary>
        public CreditCardReceipt ApprovedReceipt
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the error message details.
        /// </summary>
        public MessageDetails ErrorMessageDetails
        {
            // Not set by the constructor, so it stays null unless an error fills it.
            get; set;
        }



        /// <summary>
        /// Gets or sets the response message.
        /// </summary>
        public string ResponseMessage
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets a value indicating if the payment was a token payment.
        /// </summary>
        public bool IsTokenPayment
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets a value indicating if the payment signature capture failed.
        /// </summary>
        public bool GetSignatureFailed
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets a value indicating if the payment should only print the merchant receipt.
        /// </summary>
        public bool PrintMerchantReceiptOnly
        {
            get; set;
        }
    }
}
