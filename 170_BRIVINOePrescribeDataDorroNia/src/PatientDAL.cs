/*
 * Stores and loads the link between a local patient and its ePrescribe record through stored
 * procedures, and counts patients per site. Save writes the patient's identifiers, GUID, upload
 * and download times and site. Get runs the lookup procedure and passes the first row to
 * GetPatientFromReader, which maps fixed column positions onto a new Patient and formats SSN and
 * gender. Save and Get both need deConnection already open, and they report a closed connection as
 * false or null rather than throwing.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System;

using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    public class PatientDAL : TableDAL, IPatientDAL
    {
        private const string SavePatientProcedureName = "sp_erx_save_patient";
        private const string GetPatientProcedureName = "sp_erx_get_patient";
        private const string GetPatientCountBySiteProcedureName = "sp_erx_get_patient_count_by_site";

        public bool Save(Patient patient)
        {
            bool result = false;
            TraceLog.LogInformation("PatientDAL.Save: Begin");
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (SqlCommand dbCommand = deConnection.CreateCommand())
                {
                    dbCommand.CommandText = PatientDAL.SavePatientProcedureName;
                    dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                    SqlParameter[] dbParams = new SqlParameter[7];
                    dbParams[0] = new SqlParameter("@PatID", patient.LocalPatientId1);
                    dbParams[1] = new SqlParameter("@PatDB", patient.LocalPatientId2);
                    // The GUID is sent as a string, and GetPatientFromReader parses it back from a
                    // string column.
                    dbParams[2] = new SqlParameter("@patient_guid", patient.PatientGuid.ToString());
                    // Upload and download times earlier than SqlDateTime.MinValue, such as an
                    // unset DateTime, are sent as NULL because SQL datetime cannot store them.
                    if (patient.LastUpload < SqlDateTime.MinValue.Value)
                    {
                        dbParams[3] = new SqlParameter("@last_upload", DBNull.Value);
                    }
                    else
                    {
                        dbParams[3] = new SqlParameter("@last_upload", patient.LastUpload);
                    }
                    if (patient.LastDownload < SqlDateTime.MinValue.Value)
                    {
                        dbParams[4] = new SqlParameter("@last_download", DBNull.Value);
                    }
                    else
                    {
                        dbParams[4] = new SqlParameter("@last_download", patient.LastDownload);
                    }
                    dbParams[5] = new SqlParameter("@ClinicID", patient.LocalSiteId1);
                    dbParams[6] = new SqlParameter("@ClinicDB", patient.LocalSiteId2);

                    dbCommand.Parameters.AddRange(dbParams);
                    int recordsChanged = dbCommand.ExecuteNonQuery();
                    // True only for exactly one changed row. A procedure that reports no count
                    // (-1) or touches several rows makes this return false.
                    if (recordsChanged == 1)
                    {
                        result = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("PatientDAL.Save: Connection is not open.");
                result = false;
            }
            TraceLog.LogInformation("PatientDAL.Save: End");

            return result;
        }
        public Patient Get(string localPatientId1, string localPatientId2, string localSiteId1, string localSiteId2)
        {
            Patient retVal = null;

            TraceLog.LogInformation("Patient.Get Begin");
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (SqlCommand dbCommand = deConnection.CreateCommand())
                {
                    dbCommand.CommandText = PatientDAL.GetPatientProcedureName;
                    dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                    SqlParameter[] dbParams = new SqlParameter[4];
                    dbParams[0] = new SqlParameter("@PatID", localPatientId1);
                    dbParams[1] = new SqlParameter("@PatDB", localPatientId2);
                    dbParams[2] = new SqlParameter("@ClinicID", localSiteId1);
                    dbParams[3] = new SqlParameter("@ClinicDB", localSiteId2);

                    dbCommand.Parameters.AddRange(dbParams);

                    using (SqlDataReader PatientList = dbCommand.ExecuteReader())
                    {
                        // Only the first row is read; no row leaves the result null.
                        if (PatientList.Read())
                        {
                            retVal = GetPatientFromReader(PatientList);
                            // GetPatientFromReader does not set the patient and site ids, so the
                            // lookup keys are copied onto the result.
                            retVal.LocalPatientId1 = localPatientId1;
                            retVal.LocalPatientId2 = localPatientId2;
                            retVal.LocalSiteId1 = localSiteId1;
                            retVal.LocalSiteId2 = localSiteId2;
                        }
                        PatientList.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("Patient.Get: Connection is not open.");
                retVal = null;
            }

            return retVal;
        }

        public int GetPatientCountBySite(string localSiteId1, string localSiteId2)
        {
            SqlParameter[] dbParams = new SqlParameter[2];
            // Both site ids must be integer text: Convert.ToInt32 throws FormatException on other
            // text and returns 0 for null.
            dbParams[0] = new SqlParameter("@ClinicID", Convert.ToInt32(localSiteId1));
            dbParams[1] = new SqlParameter("@ClinicDB", Convert.ToInt32(localSiteId2));

            return ExecuteScalarProcedureInt(PatientDAL.GetPatientCountBySiteProcedureName, dbParams);
        }

        /// <summary>
        /// Columns are read by position 0 to 16, so the procedure's column order is part of this
        /// contract. A DB NULL column leaves the matching property at the Patient default, except
        /// SSN and gender, which fall back to empty strings.
        /// </summary>
        private Patient GetPatientFromReader(SqlDataReader reader)
        {
            Patient retVal = new Patient();

            if (!reader.IsDBNull(0))
            {
                retVal.LastName = reader.GetString(0);
            }
            if (!reader.IsDBNull(1))
            {
                retVal.FirstName = reader.GetString(1);
            }
            if (!reader.IsDBNull(2))
            {
                retVal.MiddleName = reader.GetString(2);
            }
            if (!reader.IsDBNull(3))
            {
                // DOB and the later date columns pass through GetMinimizedDate before being stored
                // on the Patient.
                retVal.DOB = GetMinimizedDate(reader.GetDateTime(3));
            }
            string ssn = null ;
            if (!reader.IsDBNull(4))
            {
                ssn = reader.GetString(4);
            }
            if (String.IsNullOrWhiteSpace(ssn))
            {
                retVal.SSN = "";
            }
            else if (ssn.Length == 9)
            {
                // A nine-character SSN is split 3-2-4, so "123456789" becomes "123-45-6789"; any
                // other non-blank length leaves SSN unset.
                retVal.SSN = ssn.Substring(0, 3) + "-" + ssn.Substring(3, 2) + "-" + ssn.Substring(5, 4);
            }
            if (!reader.IsDBNull(5))
            {
                // Column 5 must be an int column; the MRN is kept as its decimal text.
                retVal.MRN = (reader.GetInt32(5)).ToString();
            }
            if (!reader.IsDBNull(6))
            {
                retVal.Address1 = reader.GetString(6);
            }
            if (!reader.IsDBNull(7))
            {
                retVal.Address2 = reader.GetString(7);
            }
            if (!reader.IsDBNull(8))
            {
                retVal.City = reader.GetString(8);
            }
            if (!reader.IsDBNull(9))
            {
                retVal.State = reader.GetString(9);
            }
            if (!reader.IsDBNull(10))
            {
                retVal.Zip = reader.GetString(10);
            }
            if (!reader.IsDBNull(11))
            {
                retVal.Phone = reader.GetString(11);
            }
            int genderVal = -1 ;
            if (!reader.IsDBNull(12))
            {
                // GetInt16 requires a smallint column; the value is widened to int for the switch.
                genderVal = reader.GetInt16(12);
            }
            switch (genderVal)
            {
                // 1, 2 and 3 map to M, F and U; NULL or any other value gives an empty gender.
                case 1:
                    retVal.Gender = "M";
                    break;
                case 2:
                    retVal.Gender = "F";
                    break;
                case 3:
                    retVal.Gender = "U";
                    break;
                default:
                    retVal.Gender = "";
                    break;
            }

            if (!reader.IsDBNull(13))
            {
                retVal.LastModified = GetMinimizedDate(reader.GetDateTime(13));
            }
            if (!reader.IsDBNull(14))
            {
                // Column 14 holds the GUID as text; text that is not in a Guid format throws
                // FormatException.
                retVal.PatientGuid = new Guid(reader.GetString(14));
            }
            if (!reader.IsDBNull(15))
            {
                retVal.LastUpload = GetMinimizedDate(reader.GetDateTime(15));
            }
            if (!reader.IsDBNull(16))
            {
                retVal.LastDownload = GetMinimizedDate(reader.GetDateTime(16));
            }

            return retVal;
        }
    }
}
