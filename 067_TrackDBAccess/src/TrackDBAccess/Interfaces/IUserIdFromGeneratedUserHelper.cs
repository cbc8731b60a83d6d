/*
 * Maps generated user names to user ids through a database connection.
 */
using Rallato.Common;
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace TrackDBAccess.Interfaces
{
    public interface IUserIdFromGeneratedUserHelper
    {
        Dictionary<string, string> GetUserIdLookupDictionary(IConnection connection);
    }
}
