/*
 * Carries the outcome of adding a credit card: a success flag and the card tokens, each described
 * by CreditCardTokenData.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Brivino.Pos.Entities
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    public class AddCreditCardResult
    {
        public bool Success { get; set; }
        public List<CreditCardTokenData> CreditCardTokens { get; set; }
    }
}
