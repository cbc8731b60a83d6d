/*
 * Replaces a stored card token with a new one. The swap happens only after the stored record's
 * last four digits and expiration month and year match the values the caller expects.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.PORep.Finance;
using Rallato.Shared.Legacy;
using Brivino.Logging;
using Brivino.Pos.Worldpay.Core.Tokenize;

namespace Pelnero.DorroRix.DataAccess
{
    public class TokenDao : ITokenDao
    {
        public bool UpdateToken(string originalToken, string newToken, string expectedLastFour, DateTime expectedExpiration)
        {
            CreditCardTokenRecord originalTokenRecord = CreditCardTokenRecord.Load(originalToken);
            // Only the year and month of the expiration are compared, so two dates in the same
            // month but on different days still match.
            if (originalTokenRecord.LastFour == expectedLastFour && originalTokenRecord.ExpirationDate.Year == expectedExpiration.Year && originalTokenRecord.ExpirationDate.Month == expectedExpiration.Month)
            {
                originalTokenRecord.Token = newToken;
                return originalTokenRecord.Update();
            }
            else
            {
                // On a mismatch the record is left unchanged and false is returned.
                Log.Error("Original token data does not match new token data.");
                return false;
            }
        }

        private readonly ILog Log = Logging.MakeLogger(typeof(TokenDao));

        public IEnumerable<string> Load()
        {
            throw new NotSupportedException();
        }
    }
}
