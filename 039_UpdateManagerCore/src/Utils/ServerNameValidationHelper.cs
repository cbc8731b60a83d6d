/*
 * Decides whether the server name in an incoming message refers to this server, accepting prefix
 * matches for long names.
 */
using System;
using System.Linq;

namespace UpdateManager.Core.Utils
{
    public static class ServerNameValidationHelper
    {
        /// <summary>
        /// Messages without the "|RALLATO" marker are always rejected. A null incoming name throws.
        /// </summary>
        public static bool IsCorrectServer(string currentServerName, string incomingMessageServerName)
        {
            bool isCorectMessage = false;
            // The marker test is case-sensitive.
            if (incomingMessageServerName.Contains("|RALLATO"))
            {
                // Keeps only the text before the first '|', e.g. "HOST|RALLATO" gives "HOST".
                incomingMessageServerName = incomingMessageServerName.Split('|').FirstOrDefault();
                // When one side is exactly 15 characters and the other at least 15, a
                // case-insensitive prefix match in either direction is enough: incoming
                // "ABCDEFGHIJKLMNO" matches current "abcdefghijklmnoPQ".
                if ((incomingMessageServerName.Length == 15 && currentServerName.Length >= 15) || (incomingMessageServerName.Length >= 15 && currentServerName.Length == 15))
                {
                    isCorectMessage = incomingMessageServerName.ToUpperInvariant().StartsWith(currentServerName.ToUpperInvariant()) ||
                                       currentServerName.ToUpperInvariant().StartsWith(incomingMessageServerName.ToUpperInvariant());
                }
                else
                {
                    // Otherwise the names must be equal ignoring case, so "host" matches "HOST"
                    // but "HOST1" does not.
                    isCorectMessage = String.Compare(currentServerName, incomingMessageServerName,
                        StringComparison.InvariantCultureIgnoreCase) == 0;
                }
            }

            return isCorectMessage;
        }
    }
}
