using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist.Insurance
{
    public abstract partial class InsuranceCarrier
    {
        public string CompanyStreet2 { get; set; }

        /// <summary>
        /// Writes the group number and address back to the carrier (admin.inscarrier) and to its plan
        /// (admin.v_insurance_plans), so every patient on the plan sees them.
        /// </summary>
        public DBOpResult DbUpdate()
        {
            if (CarrierId == 0)
                return new DBOpResult(EDBResult.NoAction);
            try
            {
                using (Connection connection = Manager.GetNewConnection())
                {
                    connection.Open();
                    int rows = Execute(connection, "UPDATE admin.inscarrier SET groupnum = ?, street1 = ?, street2 = ?, city = ?, state = ?, zipcode = ? WHERE insid = ?");
                    Execute(connection, "UPDATE admin.v_insurance_plans SET group_number = ?, address_line1 = ?, address_line2 = ?, city = ?, state = ?, zipcode = ? WHERE ins_id = ?");
                    return new DBOpResult(rows == 1 ? EDBResult.Success : EDBResult.Failed);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not update carrier " + CarrierId + ": " + ex.Message);
                return new DBOpResult(EDBResult.Failed);
            }
        }

        private int Execute(Connection connection, string sql)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (object value in new object[] { GroupNum, CompanyStreet, CompanyStreet2, CompanyCity, CompanyState, CompanyZip, CarrierId })
                {
                    IDbDataParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + command.Parameters.Count;
                    parameter.Value = value ?? string.Empty;
                    command.Parameters.Add(parameter);
                }
                return command.ExecuteNonQuery();
            }
        }
    }
}
