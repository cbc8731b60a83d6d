/*
 * Loads provider data for claims: provider records cached per instance, a shortened specialty
 * description from the fulldef table, and a provider's reference number for an insurance company.
 * Records stay in the cache across calls and are returned as first loaded until ClearProviderList
 * empties it.
 */
using System.Collections.Generic;
using ClaimsApi.Dao_Interfaces;
using Rallato.PORep.Practice;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao
{
    public class ProviderDao : IProviderDao
    {
        private List<ProviderRecord> providerRecords = new List<ProviderRecord>();

        public ProviderRecord Load(string providerId, IConnection connection)
        {
            // Linear search by exact ProviderId; a hit is returned without touching the
            // connection.
            var provider = providerRecords.Find(o => o.ProviderId == providerId);

            if (provider is null)
            {
                // On a miss the record is constructed with the connection and cached, so later
                // calls with the same id reuse it.
                provider = new ProviderRecord(providerId, connection);
                providerRecords.Add(provider);
            }
            return provider;
        }

        public void ClearProviderList()
        {
            providerRecords.Clear();
        }

        public string LoadProviderSpecialtyString(byte defType, byte specialty, IConnection connection)
        {
            // A specialty of 0 returns an empty string without running the query.
            if(specialty == 0)
            {
                return string.Empty;
            }
            
            string providerSpecialty = string.Empty;

            SPParamTuple[] providerInfo = new SPParamTuple[]
            {
                new SPParamTuple("deftype", defType),
                new SPParamTuple("defid", specialty)
            };

            // Only the first row's descript is used; with no rows the empty string is returned.
            List<object> result = connection.ExecuteSQLQuerySelect("SELECT descript FROM admin.fulldef where deftype = ? AND defId = ? ", providerInfo);
            if (result.Count > 0)
            {
                providerSpecialty = ((string)result[0]).Trim();
                // One-character descriptions are kept as they are. Otherwise only the first word
                // is kept when the first space is at index 2 or later, and the result is capped at
                // 50 characters; e.g. "Ortho Specialist" has its space at 5 and becomes "Ortho".
                if (providerSpecialty.Length > 1)
                {
                    int position = providerSpecialty.IndexOf(' ');
                    if (position > 1)
                    {
                        providerSpecialty = providerSpecialty.Substring(0, position);
                    }
                    if (providerSpecialty.Length > 50)
                    {
                        providerSpecialty = providerSpecialty.Substring(0, 50);
                    }
                }
            }

            return providerSpecialty;
        }

        public string LoadRef(string providerId, string defId, int insuranceCompanyId, IConnection connection)
        {
            string providerCode = string.Empty;

            SPParamTuple[] parameters = new SPParamTuple[]
            {
                new SPParamTuple("provId", providerId), new SPParamTuple("insId", insuranceCompanyId), new SPParamTuple("descript", defId + "%")
            };

            var sqlBuilder = new System.Text.StringBuilder();

            // The WHERE conditions on fd columns drop rows where the left join found no fulldef
            // row, so only providers with a matching definition return a number.
            sqlBuilder.Append("SELECT provIdNum FROM admin.ProvInsId p LEFT JOIN admin.Fulldef fd ON fd.defid = p.defid WHERE p.provid = ? AND p.insid = ? AND fd.deftype = 29 and fd.descript LIKE ?");

            var results = connection.ExecuteSQLQuerySelect(sqlBuilder.ToString(), parameters);
            // If several numbers match, the first row is taken; none leaves the empty string.
            if(results.Count > 0)
            {
                providerCode = ((string)results[0]).Trim();
            }

            return providerCode;
        }
    }
}
