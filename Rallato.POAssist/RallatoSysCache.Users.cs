using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    public static partial class RallatoSysCache
    {
        static readonly RallatoSysUsers users = new RallatoSysUsers();

        /// <summary>
        /// The practice's users (providers and staff, admin.rsc), read once and kept until Refresh.
        /// </summary>
        public static RallatoSysUsers Users
        {
            get { return users; }
        }
    }

    /// <summary>
    /// The users of the practice (admin.rsc), by id and by kind.
    /// </summary>
    public partial class RallatoSysUsers
    {
        private readonly object _lock = new object();
        private List<Provider> _all;

        /// <summary>Forgets the users read so far; the next call reads them again.</summary>
        public void Refresh()
        {
            lock (_lock)
                _all = null;
        }

        /// <summary>The users of the kinds that the filter's bits name (active ones unless it holds Inactive).</summary>
        public List<Provider> LoadByFilter(EUserFilter filter)
        {
            return Load().Where(p => Matches(p, filter)).ToList();
        }

        public List<Provider> AllPrimary
        {
            get { return LoadByFilter(EUserFilter.Primary); }
        }

        public List<Provider> AllSecondary
        {
            get { return LoadByFilter(EUserFilter.Secondary); }
        }

        /// <summary>The user with this id (ids are compared without case), or null.</summary>
        public Provider FindById(string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            return Load().FirstOrDefault(p => string.Equals(p.ProviderId, id.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private static bool Matches(Provider p, EUserFilter filter)
        {
            if (p.Inactive && (filter & EUserFilter.Inactive) == 0)
                return false;
            switch (p.Type)
            {
                case EProviderType.PrimaryProvider: return (filter & EUserFilter.Primary) != 0;
                case EProviderType.SecondaryProvider: return (filter & EUserFilter.Secondary) != 0;
                case EProviderType.Staff: return (filter & EUserFilter.Staff) != 0;
                case EProviderType.ExternalStaff: return (filter & EUserFilter.ExternalStaff) != 0;
                default: return false;
            }
        }

        private List<Provider> Load()
        {
            lock (_lock)
            {
                if (_all != null)
                    return _all;
                var all = new List<Provider>();
                using (Connection connection = Manager.GetNewConnection())
                {
                    connection.Open();
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT rscid, rsctype, inactive, title, firstname, mi, lastname FROM admin.rsc ORDER BY rscid";
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                all.Add(new Provider(Text(reader, 0), (EProviderType)Convert.ToByte(reader.IsDBNull(1) ? 0 : reader.GetValue(1)),
                                    !reader.IsDBNull(2) && Convert.ToInt32(reader.GetValue(2)) != 0,
                                    Text(reader, 3), Text(reader, 4), Text(reader, 5), Text(reader, 6)));
                            }
                        }
                    }
                }
                _all = all;
                return _all;
            }
        }

        private static string Text(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? string.Empty : Convert.ToString(reader.GetValue(i)).Trim();
        }
    }
}
