using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>
    /// A provider of the practice, read from admin.v_provider by its id; an id that no row holds
    /// gives an invalid provider.
    /// </summary>
    public partial class Provider
    {
        private string _firstName = string.Empty;
        private string _middleInitial = string.Empty;
        private string _lastName = string.Empty;

        public Provider(string providerId)
        {
            ProviderId = providerId;
            if (string.IsNullOrEmpty(providerId))
                return;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT first_name, mi, last_name FROM admin.v_provider WHERE provider_id = ?";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@provid";
                    id.Value = providerId;
                    command.Parameters.Add(id);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            IsValid = true;
                            _firstName = Convert.ToString(reader.GetValue(0)).Trim();
                            _middleInitial = Convert.ToString(reader.GetValue(1)).Trim();
                            _lastName = Convert.ToString(reader.GetValue(2)).Trim();
                        }
                    }
                }
            }
        }

        public bool IsValid { get; private set; }

        /// <summary>First name, middle initial and last name, single-spaced ("Ann M Lee").</summary>
        public string Name_FML
        {
            get { return string.Join(" ", new[] { _firstName, _middleInitial, _lastName }).Replace("  ", " ").Trim(); }
        }
    }
}
