using Brivino.Core.Entities;



namespace Brivino.Pos.Entities
{
    /// <summary>
    /// The service saved card purchase request entity
    /// </summary>
    public class SavedCardPurchaseRequest
    {
        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        public string Token
        {
            get;
            set;
        }



        /// <summary>
        /// Gets or sets the transaction amount.
        /// </summary>
        public string Amount
        {
            // Amount is sent as a preformatted string.
            get;
            set;
        }



        /// <summary>
        /// Gets or sets the patient information.
        /// </summary>
        public PatientData PatientData
        {
            get; set;
        }

        public IDataId DataId { get; set; }
    }
}
