/*
 * Fetches the keywords that statements are matched against, over an open connection.
 */
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace TrackDBAccess.Interfaces
{
    public interface IFaircomKeywordDao
    {
        List<string> LoadKeyWords(IConnection connection);
    }
}
