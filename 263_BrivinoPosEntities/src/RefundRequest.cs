namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Refund Request.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdentifierTypo")]
    public class RefundRequest
    {
        /// <summary>
        /// Gets or sets the credit card receipt.
        /// </summary>
        public CreditCardReceipt CreditCardReceipt
        {
            // The original receipt the refund applies to.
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
