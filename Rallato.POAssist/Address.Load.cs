using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>
    /// An address row of admin.address read by its id (a new patient's address on an appointment,
    /// a referral's address); an id that no row holds leaves every part empty.
    /// </summary>
    public partial class Address
    {
        public Address()
        {
        }

        public Address(int addressId)
        {
            if (addressId == 0)
                return;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT street1, street2, city, state, zipcode, phone FROM admin.address WHERE addrid = ?";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@addrid";
                    id.Value = addressId;
                    command.Parameters.Add(id);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            Street = Part(reader, 0);
                            Street2 = Part(reader, 1);
                            City = Part(reader, 2);
                            State = Part(reader, 3);
                            Zip = Part(reader, 4);
                            Phone = Part(reader, 5);
                        }
                    }
                }
            }
        }

        private static string Part(IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? string.Empty : Convert.ToString(reader.GetValue(column)).Trim();
        }
    }
}
