using System.Collections.Generic;

namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Void Pelnero Transaction Request.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdentifierTypo")]
    public class VoidRequest
    {
        /// <summary>
        /// Gets or sets the credit card receipt.
        /// </summary>
        public CreditCardReceipt Receipt
        {
            // The receipt, payments and adjustments describe the transaction being voided; the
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
