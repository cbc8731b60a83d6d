using System.Collections.Generic;

namespace Brivino.Pos.Entities
{
    /// <summary>
    /// The service delete token request result entity.
    /// </summary>
    public class DeleteTokenResponse
    {
        /// <summary>
        /// Token list after deletion; may be null.
        /// </summary>
        public List<CreditCardTokenData> CreditCardTokens { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this process token was successful.
        /// </summary>
        public bool Success { get; set; }
    }
}
