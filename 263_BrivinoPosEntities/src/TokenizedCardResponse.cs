using System;

namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Tokenized card response.
    /// </summary>
    public class TokenizedCardResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether the POS device contacted is successful
        /// </summary>
        public bool IsSuccessful
        {
            // The remaining fields are only meaningful when IsSuccessful is true.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the credit card token
        /// </summary>
        public int CreditCardTokenId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the credit card token
        /// </summary>
        public string Token
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the credit card last four digits
        /// </summary>
        public string LastFour
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the credit card expiration date
        /// </summary>
        public DateTime ExpirationDate
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the patient's GuarNum
        /// </summary>
        public int GuarId
        {
            // GuarId holds the guarantor the token was saved under.
            get; set;
        }

        /// <summary>
        /// Gets or sets the type of card used.
        /// </summary>
        public CreditCardType CardType
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the consent id of the card info
        /// </summary>
        public int ConsentId
        {
            get; set;
        }

    }
}
