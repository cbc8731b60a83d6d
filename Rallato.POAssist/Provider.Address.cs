using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>The provider's title, address and phone (admin.v_provider), read on first use.</summary>
    public partial class Provider
    {
        private bool _addressLoaded;
        private string _suffix = string.Empty;
        private string _street = string.Empty;
        private string _street2 = string.Empty;
        private string _city = string.Empty;
        private string _state = string.Empty;
        private string _zip = string.Empty;
        private string _phone = string.Empty;

        /// <summary>"First M Last, Suffix" (no comma part without a suffix).</summary>
        public string Name_FMLT
        {
            get { LoadAddress(); return string.IsNullOrEmpty(_suffix) ? Name_FML : Name_FML + ", " + _suffix; }
        }

        public string Street { get { LoadAddress(); return _street; } }
        public string Street2 { get { LoadAddress(); return _street2; } }
        public string City { get { LoadAddress(); return _city; } }
        public string State { get { LoadAddress(); return _state; } }
        public string Zip { get { LoadAddress(); return _zip; } }
        public string Phone { get { LoadAddress(); return _phone; } }

        private void LoadAddress()
        {
            if (_addressLoaded || !IsValid)
                return;
            _addressLoaded = true;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT suffix, address_line1, address_line2, city, state, zip_code, work_phone FROM admin.v_provider WHERE provider_id = ?";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@provid";
                    id.Value = ProviderId;
                    command.Parameters.Add(id);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            _suffix = Text(reader, 0);
                            _street = Text(reader, 1);
                            _street2 = Text(reader, 2);
                            _city = Text(reader, 3);
                            _state = Text(reader, 4);
                            _zip = Text(reader, 5);
                            _phone = Text(reader, 6);
                        }
                    }
                }
            }
        }

        private static string Text(IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? string.Empty : Convert.ToString(reader.GetValue(column)).Trim();
        }
    }
}
