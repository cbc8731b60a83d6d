using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist.Appointments
{
    /// <summary>A patient's appointments: the name and phone that the appointment book shows with each (admin.appt, v_appt, v_apptlist).</summary>
    public class PatientAppointments
    {
        private readonly Patient patient;

        public PatientAppointments(Patient patient)
        {
            this.patient = patient;
        }

        /// <summary>Writes the patient's current name and home phone into each of the patient's appointments.</summary>
        public void RefreshPatientData(Connection connection)
        {
            string name = patient.LastName + ", " + patient.FirstName;
            Execute(connection, "UPDATE admin.appt SET patname = ?, phone = ? WHERE patid = ?", name);
            Execute(connection, "UPDATE admin.v_appt SET patient_name = ?, patient_phone = ? WHERE patient_id = ?", name);
            Execute(connection, "UPDATE admin.v_apptlist SET patname = ?, phone = ? WHERE patid = ?", name);
        }

        private void Execute(Connection connection, string sql, string name)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (object value in new object[] { name, patient.HomePhone ?? string.Empty, patient.PatientId })
                {
                    IDbDataParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + command.Parameters.Count;
                    parameter.Value = value;
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }
    }
}
