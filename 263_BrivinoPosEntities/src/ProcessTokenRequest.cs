using Brivino.Core.Entities;

namespace Brivino.Pos.Entities
{



    /// <summary>
    /// The service Process token request entity.
    /// </summary>
    public class ProcessTokenRequest
    {
        /// <summary>
        /// Gets or sets the transaction amount.
        /// </summary>
        public string Amount
        {
            // Amount is a string here, unlike the decimal in TransactionRequest, so formatting is
            // the caller's job.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        public string Token
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the patient information.
        /// </summary>
        public PatientData PatientData
        {
            get;
            set;
        }



        /// <summary>
        /// Gets or sets the last four digits of the card used.
        /// </summary>
        public string LastFour
        {
            get;
            set;
        }

        public IDataId DataId { get; set; }
    }
}
