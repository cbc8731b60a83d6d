using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Refund Transaction Request.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "CollectionNeverUpdated.Global")]
    public class RefundTransactionRequest 
    {
        /// <summary>
        /// Gets or sets the credit card receipt.
        /// </summary>
        public CreditCardReceipt Receipt
        {
            // The receipt, payments and adjustments describe the transaction being refunded; the
            // lists are not created here and stay null until set.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the patient payment list.
        /// </summary>
        public List<Payment> Payments
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the adjustment list.
        /// </summary>
        public List<Adjustment> Adjustments
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the patient data.
        /// </summary>
        public PatientData PatientData
        {
            get;
            set;
        }
    }
}
