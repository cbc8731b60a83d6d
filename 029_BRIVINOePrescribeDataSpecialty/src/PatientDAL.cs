/*
 * Reads and writes specialty patient records through SQL Anywhere stored procedures on the
 * inherited dvConnection. Save sends the local patient id, the GUID, the upload and download times
 * and the site id. Get runs the lookup procedure and maps the first returned row by column
 * position through GetPatientFromReader. Both return a failure value (false or null) without
 * touching the database when the connection is not open, while GetPatientCountBySite hands its
 * work to the base class's scalar helper.
 */
namespace BRIVINO.ePrescribe.Data.Specialty
{
    using System;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Collections.Generic;
    using iAnywhere.Data.SQLAnywhere;
    using BRIVINO.ePrescribe.Data.Common;
    using BRIVINO.ePrescribe.Common;
    using CommandType = System.Data.CommandType;

    public class PatientDAL : TableDAL, IPatientDAL
    {
        private const string GetPatientProcedureName = "dba.sp_erx_get_patient";
        private const string SavePatientProcedureName = "dba.sp_erx_save_patient";
        private const string GetPatientCountBySiteProcedureName = "dba.sp_erx_get_patient_count_by_site";

        /// <summary>
        /// Saves a patient to the database
        /// </summary>
        /// <param name="patient">patient to save</param>
        /// <returns>result of save</returns>
        public bool Save(Patient patient)
        {
            bool result = false;
            TraceLog.LogInformation("PatientDAL.Save: Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand saveCommand = dvConnection.CreateCommand())
                {
                    saveCommand.CommandText = SavePatientProcedureName;
                    saveCommand.CommandType = CommandType.StoredProcedure;

                    List<SAParameter> parameters = new List<SAParameter>();

                    // The patient id is built by hand as numeric(10,2), the same precision Get
                    // uses for its lookup.
                    SAParameter patientIdParameter = saveCommand.CreateParameter();
                    patientIdParameter.SADbType = SADbType.Numeric;
                    patientIdParameter.Precision = 10;
                    patientIdParameter.Scale = 2;
                    patientIdParameter.Value = patient.LocalPatientId1;
                    parameters.Add(patientIdParameter);

                    parameters.Add(this.CreateParameter(saveCommand, SADbType.LongVarchar, patient.PatientGuid.ToString()));

                    parameters.Add(this.CreateParameter(saveCommand, SADbType.DateTime, patient.LastUpload));
                    parameters.Add(this.CreateParameter(saveCommand, SADbType.DateTime, patient.LastDownload));

                    parameters.Add(this.CreateParameter(saveCommand, SADbType.Integer, patient.LocalSiteId1));

                    saveCommand.Parameters.AddRange(parameters.ToArray());

                    // Returns true only when the procedure reports exactly one affected row; any
                    // other count returns false without an error being logged.
                    if (saveCommand.ExecuteNonQuery() == 1)
                    {
                        result = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("PatientDAL.Save: Connection is not open.");
            }
            
            TraceLog.LogInformation("PatientDAL.Save: End");
            return result;
        }

        /// <summary>
        /// Gets a patient from the database
        /// </summary>
        /// <param name="localPatientId1">Patient Identifier</param>
        /// <param name="localPatientId2">Always null in specialty</param>
        /// <param name="localSiteId1">Site Identifier</param>
        /// <param name="localSiteId2">Always null in specialty</param>
        /// <returns>Filled Patient object</returns>
        public Patient Get(string localPatientId1, string localPatientId2, string localSiteId1, string localSiteId2)
        {
            Patient patient = null;
            TraceLog.LogInformation("Patient.Get Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand getCommand = dvConnection.CreateCommand())
                {
                    getCommand.CommandText = GetPatientProcedureName;
                    getCommand.CommandType = CommandType.StoredProcedure;

                    // The string patient id is sent as numeric(10,2), and the site id with an
                    // Integer type.
                    SAParameter patientIdParameter = getCommand.CreateParameter();
                    patientIdParameter.SADbType = SADbType.Numeric;
                    patientIdParameter.Precision = 10;
                    patientIdParameter.Scale = 2;
                    patientIdParameter.Value = localPatientId1;
                    getCommand.Parameters.Add(patientIdParameter);

                    getCommand.Parameters.Add(this.CreateParameter(getCommand, SADbType.Integer, localSiteId1));
                    using (SADataReader reader = getCommand.ExecuteReader())
                    {
                        // Only the first row is read; when no row comes back, patient stays null.
                        if (reader.Read())
                        {
                            patient = this.GetPatientFromReader(reader);
                            // The caller's ids overwrite whatever columns 0 and 19 supplied, so a
                            // returned patient carries the ids it was asked for.
                            patient.LocalPatientId1 = localPatientId1;
                            patient.LocalSiteId1 = localSiteId1;
                        }

                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("Patient.Get: Connection is not open.");
                patient = null;
            }

            return patient;
        }

        /// <summary>
        /// The site id is converted with Convert.ToInt32, so null becomes 0 and non-numeric text
        /// throws FormatException; localSiteId2 is not used.
        /// </summary>
        public int GetPatientCountBySite(string localSiteId1, string localSiteId2)
        {
            SAParameter[] parameter = new SAParameter[1];
            parameter[0] = new SAParameter("@location_id", Convert.ToInt32(localSiteId1));
            return this.ExecuteScalarProcedureInt(GetPatientCountBySiteProcedureName, parameter);
        }

        /// <summary>
        /// Maps columns by fixed positions 0 to 19, so the procedure's column order must stay in
        /// step with these indexes. A NULL column leaves its property at the default value.
        /// </summary>
        private Patient GetPatientFromReader(SADataReader reader)
        {
            Patient patient = new Patient();

            if (!reader.IsDBNull(0))
            {
                patient.LocalPatientId1 = reader.GetString(0);
            }

            if (!reader.IsDBNull(1))
            {
                patient.LastName = reader.GetString(1);
            }

            if (!reader.IsDBNull(2))
            {
                patient.FirstName = reader.GetString(2);
            }

            if (!reader.IsDBNull(3))
            {
                patient.MiddleName = reader.GetString(3);
            }

            if (!reader.IsDBNull(4))
            {
                patient.DOB = reader.GetDateTime(4);
            }

            string ssn = null;
            if (!reader.IsDBNull(5))
            {
                ssn = reader.GetString(5);
            }

            // A blank SSN becomes an empty string and a nine-character one gets dashes, for
            // example 123456789 becomes 123-45-6789; any other length leaves SSN unset.
            if (string.IsNullOrWhiteSpace(ssn))
            {
                patient.SSN = "";
            }
            else if (ssn.Length == 9)
            {
                patient.SSN = ssn.Substring(0, 3) + "-" + ssn.Substring(3, 2) + "-" + ssn.Substring(5, 4);
            }


            if (!reader.IsDBNull(6))
            {
                //To match the onc we will use the local patient id for the mrn
                patient.MRN = patient.LocalPatientId1;
            }
                
            if (!reader.IsDBNull(7))
            {
                patient.Address1 = reader.GetString(7);
            }

            if (!reader.IsDBNull(8))
            {
                patient.Address2 = reader.GetString(8);
            }

            if (!reader.IsDBNull(9))
            {
                patient.City = reader.GetString(9);
            }

            if (!reader.IsDBNull(10))
            {
                patient.State = reader.GetString(10);
            }

            if (!reader.IsDBNull(11))
            {
                patient.Zip = reader.GetString(11);
            }

            if (!reader.IsDBNull(12))
            {
                patient.Phone = reader.GetString(12);
            }

            if (!reader.IsDBNull(13))
            {
                patient.Gender = reader.GetString(13);
            }

            if (!reader.IsDBNull(14))
            {
                patient.LastModified = reader.GetDateTime(14);
            }

            
            // Columns 16 to 19 (GUID, last upload, last download and site id) are read only when
            // column 15 is not NULL.
            if (!reader.IsDBNull(15))
            {
                // Local Location Id
                reader.GetString(15);
                
                if (!reader.IsDBNull(16))
                {
                    // new Guid throws FormatException when the text is not in a GUID format.
                    patient.PatientGuid = new Guid(reader.GetString(16));
                }

                if (!reader.IsDBNull(17))
                {
                    patient.LastUpload = reader.GetDateTime(17);
                }

                if (!reader.IsDBNull(18))
                {
                    patient.LastDownload = reader.GetDateTime(18);
                }

                if (!reader.IsDBNull(19))
                {
                    patient.LocalSiteId1 = reader.GetInt32(19).ToString();
                }
            }
            
            return patient;
        }
    }
}
