namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Tokenize Transaction Request.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdentifierTypo")]
    public class TokenizeTransactionRequest
    {
        /// <summary>
        /// Gets or sets the card type.
        /// </summary>
        public CreditCardType CardType
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the patient data.
        /// </summary>
        public PatientData PatientData
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the transaction id.
        /// </summary>
        public string TransactionId
        {
            // Identifies the charge whose card is being tokenized, together with OrderId.
            get; set;
        }

        /// <summary>
        /// Gets or sets the charge's order id.
        /// </summary>
        public string OrderId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the last four digits of the card number.
        /// </summary>
        public string LastFour
        {
            get; set;
        }
    }
}
