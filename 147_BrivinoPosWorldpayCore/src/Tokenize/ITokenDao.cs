/*
 * Declares loading stored token strings and replacing one token with a new one, passing the
 * expected last four and expiration alongside; a bool reports the outcome.
 */
using System;
using System.Collections.Generic;

namespace Brivino.Pos.Worldpay.Core.Tokenize
{
    public interface ITokenDao
    {
        bool UpdateToken(string originalToken, string newToken, string expectedLastFour, DateTime expectedExpiration);

        IEnumerable<string> Load();
    }
}
