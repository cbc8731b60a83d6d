using Brivino.Core.Entities;

namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Transaction Request Type.
    /// </summary>
    public enum TransactionType : int
    {
        /// <summary>
        /// Charge is the default value 0.
        /// </summary>
        Charge,

        Refund
    }
    /// <summary>
    /// Transaction Request.
    /// </summary>
    public class TransactionRequest
    {
        /// <summary>
        /// Gets or sets the transaction amount.
        /// </summary>
        public decimal Amount
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the transaction type.
        /// </summary>
        public TransactionType TransactionType
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets a value indicating whether to do manual card entry.
        /// </summary>
        public bool DoManualCardEntry
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the NamedReceiptData entity.
        /// </summary>
        public NamedReceiptBase NamedReceiptEntityData
        {
            // Source of the name printed on the receipt through GetName.
            get; set;
        }

        public IDataId DataId { get; set; }

        /// <summary>
        /// These flags describe the account context of the payment and default to false.
        /// </summary>
        public bool IsFamilyAccount { get; set; }
        public bool IsSplit { get; set; }
        public bool IsGuarantor { get; set; }
    }
}
