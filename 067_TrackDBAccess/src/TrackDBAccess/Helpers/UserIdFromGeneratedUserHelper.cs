/*
 * Builds a map from generated user names to user ids, both trimmed and upper-cased, from
 * admin.partnerauth.
 */
using Rallato.Persist.Common;
using System.Collections.Generic;
using TrackDBAccess.Interfaces;

namespace TrackDBAccess.Helpers
{
    public class UserIdFromGeneratedUserHelper : IUserIdFromGeneratedUserHelper
    {
        public Dictionary<string, string> GetUserIdLookupDictionary(IConnection connection)
        {
            var lookupTable             = new Dictionary<string, string>();
            var generatedUserLookupList = (List<object>)connection.ExecuteSQLQuerySelect("SELECT DISTINCT TRIM(UCASE(userid)), TRIM(UCASE(generateduser)) FROM admin.partnerauth", null);
            foreach (List<object> pair in generatedUserLookupList)
            {
                // Keyed on the second column; Add throws if one generated user has two user ids,
                // because DISTINCT drops only identical pairs.
                lookupTable.Add(pair[1].ToString(), pair[0].ToString());
            }

            return lookupTable;
        }
    }
}
