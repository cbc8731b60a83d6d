using System;
using System.Data;
using Rallato.Common.Patient;
using Rallato.Persist.Core;
using Rallato.POAssist;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// Creates the patient record for a person who answered a questionnaire as a new patient:
    /// admin.patient (the next free id, the names given, active, first visit on the appointment's
    /// date) and its admin.v_patient row (names, a new GUID), in the guarantor's family
    /// (NewPatient) or as the head of a family of its own (CreateNewFamily, or no guarantor given).
    /// </summary>
    public static class NewPatient
    {
        public static bool CreateNewPatient(ref Patient patient, DateTime apptDate, ENewPatientType type, int guarantorId)
        {
            try
            {
                int patientId;
                using (Connection connection = Manager.GetNewConnection())
                {
                    connection.Open();
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT MAX(patid) FROM admin.patient";
                        object max = command.ExecuteScalar();
                        patientId = (max == null || max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 1;
                    }
                    bool ownFamily = type == ENewPatientType.CreateNewFamily || guarantorId == 0;
                    int guarId = ownFamily ? patientId : guarantorId;
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO admin.patient (patid, lastname, firstname, mi, guarid, famid, isguar, isheadofhouse, status, firstvisit) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                        Add(command, "@patid", patientId);
                        Add(command, "@lastname", patient.LastName ?? string.Empty);
                        Add(command, "@firstname", patient.FirstName ?? string.Empty);
                        Add(command, "@mi", patient.MiddleName ?? string.Empty);
                        Add(command, "@guarid", guarId);
                        Add(command, "@famid", guarId);
                        Add(command, "@isguar", ownFamily);
                        Add(command, "@isheadofhouse", ownFamily);
                        Add(command, "@status", (short)EPatientStatus.Patient);
                        Add(command, "@firstvisit", apptDate == DateTime.MinValue ? (object)DBNull.Value : apptDate);
                        if (command.ExecuteNonQuery() != 1)
                            return false;
                    }
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO admin.v_patient (patient_id, patient_guid, last_name, first_name, mi, guar_id, status) VALUES (?, ?, ?, ?, ?, ?, ?)";
                        Add(command, "@patient_id", patientId);
                        Add(command, "@patient_guid", Guid.NewGuid().ToString());
                        Add(command, "@last_name", patient.LastName ?? string.Empty);
                        Add(command, "@first_name", patient.FirstName ?? string.Empty);
                        Add(command, "@mi", patient.MiddleName ?? string.Empty);
                        Add(command, "@guar_id", guarId);
                        Add(command, "@status", (short)EPatientStatus.Patient);
                        command.ExecuteNonQuery();
                    }
                }
                patient = new Patient(patientId);
                return patient.IsValid;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not create the new patient: " + ex.Message);
                return false;
            }
        }

        private static void Add(IDbCommand command, string name, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
