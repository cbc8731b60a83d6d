/*
 * Reads the network data-services credentials from user info records of type 1. Exists reports
 * whether any such record is present, and Load builds settings from the first one's user name,
 * unmasked password and API token.
 */
using System.Collections.Generic;
using Rallato.Common;
using Rallato.PORep.Misc;

namespace ClaimsApi
{
    public class ClaimsDataServicesCredentialsDao : IClaimsServicesDataCredentialsDao
    {
        private const short NetworkUserInfoType = 1;

        public bool Exists()
        {
            List<esUserInfoRecord> userInfoRecords = esUserInfoRecord.LoadUserInfoByType(null, NetworkUserInfoType);
            return userInfoRecords.Count > 0;
        }

        public DataServicesSettingsDto Load()
        {
            // Only the first record is used, and with no records indexing [0] throws, so callers
            // should check Exists first.
            List<esUserInfoRecord> userInfoRecords = esUserInfoRecord.LoadUserInfoByType(null, NetworkUserInfoType);
            return new DataServicesSettingsDto
                       {
                           UserName = userInfoRecords[0].UserName,
                           Password = userInfoRecords[0].UnMaskedPass(),
                           ApiKey = userInfoRecords[0].API_Token
                       };
        }
    }
}
