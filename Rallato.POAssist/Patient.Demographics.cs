using System;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>
        /// Writes the patient's names, SSN and birth date (admin.patient) and the address, e-mail and
        /// phones (admin.v_patient) back from this object, as the constructor reads them.
        /// </summary>
        public DBOpResult DbUpdateDemographics()
        {
            if (PatientId == 0)
                return new DBOpResult(EDBResult.NoAction);
            try
            {
                using (Connection connection = Manager.GetNewConnection())
                {
                    connection.Open();
                    int rows;
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "UPDATE admin.patient SET lastname = ?, firstname = ?, mi = ?, ssn = ?, birthdate = ? WHERE patid = ?";
                        AddParameter(command, "@lastname", LastName);
                        AddParameter(command, "@firstname", FirstName);
                        AddParameter(command, "@mi", MiddleName);
                        AddParameter(command, "@ssn", ActualSSN);
                        AddParameter(command, "@birthdate", BirthDate == DateTime.MinValue ? (object)DBNull.Value : BirthDate);
                        AddParameter(command, "@patid", PatientId);
                        rows = command.ExecuteNonQuery();
                    }
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "UPDATE admin.v_patient SET last_name = ?, first_name = ?, mi = ?, address_line1 = ?, address_line2 = ?, city = ?, state = ?, zipcode = ?, "
                            + "birth_date = ?, email = ?, home_phone = ?, mobile_phone = ?, work_phone = ?, other_phone = ? WHERE patient_id = ?";
                        AddParameter(command, "@last_name", LastName);
                        AddParameter(command, "@first_name", FirstName);
                        AddParameter(command, "@mi", MiddleName);
                        AddParameter(command, "@address_line1", Address.Street);
                        AddParameter(command, "@address_line2", Address.Street2);
                        AddParameter(command, "@city", Address.City);
                        AddParameter(command, "@state", Address.State);
                        AddParameter(command, "@zipcode", Address.Zip);
                        AddParameter(command, "@birth_date", BirthDate == DateTime.MinValue ? (object)DBNull.Value : BirthDate);
                        AddParameter(command, "@email", Email_Address);
                        AddParameter(command, "@home_phone", HomePhone);
                        AddParameter(command, "@mobile_phone", MobilePhone);
                        AddParameter(command, "@work_phone", WorkPhone);
                        AddParameter(command, "@other_phone", OtherPhone);
                        AddParameter(command, "@patient_id", PatientId);
                        command.ExecuteNonQuery();
                    }
                    _details = null;
                    return new DBOpResult(rows == 1 ? EDBResult.Success : EDBResult.Failed);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not update patient " + PatientId + ": " + ex.Message);
                return new DBOpResult(EDBResult.Failed);
            }
        }
    }
}
