using System;
using System.Collections.Generic;
using System.Data;
using Rallato.Persist.Core;

namespace Rallato.POAssist
{
    /// <summary>Lists of patients for reports: a range of names, a family (admin.patient).</summary>
    public partial class Patient
    {
        /// <summary>
        /// The patients whose name ("Last, First M. ") falls between the two names, both ends
        /// included and compared without case; an end that is not a name (empty, or the report's
        /// "All" text) leaves that end open. In order of last, first name.
        /// </summary>
        public static List<Patient> LoadPatientsByRange(string nameFrom, string nameTo)
        {
            List<Patient> patients = new List<Patient>();
            foreach (int id in LoadPatientIds("SELECT patid FROM admin.patient ORDER BY lastname, firstname, patid", 0))
            {
                Patient patient = new Patient(id);
                string name = patient.Name_LFM;
                if (IsName(nameFrom) && string.Compare(name, nameFrom, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                if (IsName(nameTo) && string.Compare(name, nameTo, StringComparison.OrdinalIgnoreCase) > 0)
                    continue;
                patients.Add(patient);
            }
            return patients;
        }

        /// <summary>The guarantor and every patient whose guarantor it is.</summary>
        public static List<Patient> LoadPatientsByFamily(int guarantorId)
        {
            List<Patient> patients = new List<Patient>();
            foreach (int id in LoadPatientIds("SELECT patid FROM admin.patient WHERE guarid = ? OR patid = ? ORDER BY lastname, firstname, patid", guarantorId))
                patients.Add(new Patient(id));
            return patients;
        }

        private static bool IsName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOf(',') >= 0;
        }

        private static List<int> LoadPatientIds(string sql, int guarantorId)
        {
            List<int> ids = new List<int>();
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    if (sql.IndexOf('?') >= 0)
                    {
                        foreach (string name in new[] { "@guarid", "@patid" })
                        {
                            IDbDataParameter parameter = command.CreateParameter();
                            parameter.ParameterName = name;
                            parameter.Value = guarantorId;
                            command.Parameters.Add(parameter);
                        }
                    }
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            ids.Add(Convert.ToInt32(reader.GetValue(0)));
                    }
                }
            }
            return ids;
        }
    }
}
