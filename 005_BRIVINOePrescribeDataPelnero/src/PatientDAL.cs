/*
 * Keeps the admin.ERXPatient link row for a patient and reads a patient's demographics over the
 * ODBC connection from TableDAL. Save counts ERXPatient rows for the local patient id and then
 * inserts, updates, or refuses when the id matches more than one row. Get runs one query that
 * joins Patient, Address and ERXPatient, and GetPatientFromReader turns the first row into a
 * Patient. Columns are read by ordinal, so the SELECT list and the reader indexes must change
 * together. Every public method checks that the connection is open before querying and logs an
 * error instead when it is not.
 */
using System;
using System.Data;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Common;


namespace BRIVINO.ePrescribe.Data.Pelnero
{
    internal class PatientDAL : TableDAL, IPatientDAL
    {
        private const string CountStr = "SELECT COUNT(*) FROM admin.ERXPatient WHERE ERXPatient.PatId = ?";
        private const string InsertStr = "INSERT INTO admin.ERXPatient (PatId, PatGUID, LastUpload) VALUES(?, ?, SYSTIMESTAMP )";
        /// <summary>
        /// patguid is the first placeholder and patid the second, so Save binds them in that order
        /// for updates.
        /// </summary>
        private const string UpdateStr = "UPDATE admin.ERXPatient SET PatGuid= ?, lastupload = SYSTIMESTAMP WHERE ERXPatient.PatId = ?";

        /// <summary>
        /// Both joins are outer joins, so a patient without an address or an ERXPatient row still
        /// returns one row, with NULLs in those columns. Ordinals 0 to 18 follow this column order.
        /// </summary>
        private const string GetStr = "SELECT p.LastName, p.FirstName, p.MI, p.Birthdate, p.SSN, p.patid, a.Street1, a.Street2, a.City, a.State, a.Zipcode, a.Phone, p.Gender, p.AutoModifiedTimeStamp, e.patguid, e.LastUpload, a.AutoModifiedTimeStamp, p.pager, p.otherphone FROM admin.Patient p LEFT OUTER JOIN admin.Address a ON p.AddrId = a.AddrId LEFT OUTER JOIN admin.erxPatient e ON p.patid = e.patid WHERE p.PatID = ?";
        /// <summary>
        /// This query has no WHERE clause, so it counts every row in erxpatient.
        /// </summary>
        private const string PatientCountStr = "SELECT count(*) from erxpatient";

        /// <summary>
        /// Returns true only when the insert or update affects exactly one row; a closed connection
        /// or a duplicated PatId gives false.
        /// </summary>
        public bool Save(Data.Common.Patient patient)
        {
            bool retVal = false;
            TraceLog.LogInformation("PatientDAL.Save: Begin");
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (OdbcCommand savePatientCommand = deConnection.CreateCommand())
                {
                    savePatientCommand.CommandText = CountStr;
                    savePatientCommand.Parameters.Add(new OdbcParameter("patid", patient.LocalPatientId1));
                    savePatientCommand.CommandType = System.Data.CommandType.Text;
                    // The cast assumes the driver returns COUNT(*) as Int32. Unlike MedicationDAL,
                    // exceptions here are not caught and reach the caller.
                    int count = (Int32)savePatientCommand.ExecuteScalar();
                    // The command is reused, so the count parameter must be cleared before the
                    // insert or update parameters are added in their placeholder order.
                    savePatientCommand.Parameters.Clear();
                    if (count == 0)
                    {
                        savePatientCommand.CommandText = InsertStr;
                        // InsertStr lists PatId before PatGUID, so the parameters are added in
                        // that order.
                        savePatientCommand.Parameters.Add(new OdbcParameter("patid", patient.LocalPatientId1));
                        savePatientCommand.Parameters.Add(new OdbcParameter("patguid", patient.PatientGuid.ToString()));
                        
                        TraceLog.LogInformation("PatientDAL.Save: CommandText = " + savePatientCommand.CommandText);
                        if (savePatientCommand.ExecuteNonQuery() == 1)
                            retVal = true;
                    }
                    else if (count == 1)
                    {

                        savePatientCommand.CommandText = UpdateStr;
                        savePatientCommand.Parameters.Add(new OdbcParameter("patguid", patient.PatientGuid.ToString()));
                        savePatientCommand.Parameters.Add(new OdbcParameter("patid", patient.LocalPatientId1));
                        
                        TraceLog.LogInformation("PatientDAL.Save (Update): CommandText = " + savePatientCommand.CommandText);
                        if (savePatientCommand.ExecuteNonQuery() == 1)
                            retVal = true;
                    }
                    else
                        TraceLog.LogError("PatientDAL.Save: PatId is not unique");
                }
            }
            else
                TraceLog.LogError("PatientDAL.Save: Connection is not open.");
			
			TraceLog.LogInformation("PatientDAL.Save: End");
            return retVal;
        }

        public Data.Common.Patient Get(string localPatientId1, string localPatientId2, string localSiteId1, string localSiteId2)
        {
             Data.Common.Patient retVal = null;

             TraceLog.LogInformation("Patient.Get Begin");
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
               
                using (OdbcCommand getOdbcCommand = deConnection.CreateCommand())
                {
                    // GetStr contains no format placeholders, so string.Format leaves the text
                    // unchanged; the id reaches the query only through the ? parameter.
                    getOdbcCommand.CommandText = string.Format(GetStr, localPatientId1);
                    getOdbcCommand.Parameters.Add(new OdbcParameter("patid", localPatientId1));
                    getOdbcCommand.CommandType = System.Data.CommandType.Text;
                    using (OdbcDataReader reader = getOdbcCommand.ExecuteReader())
                    {
                        // Only the first row is read; if the patient id is unknown, null is
                        // returned. LocalPatientId1 is copied from the argument because the reader
                        // only sets MRN from the patid column.
                        if (reader.Read())
                        {
                            retVal = GetPatientFromReader(reader);
                            retVal.LocalPatientId1 = localPatientId1;
                        }
                        reader.Close();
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

        /// <summary>
        /// The site arguments are not used; the result is the total erxpatient row count, or -1 if
        /// the connection is closed.
        /// </summary>
        public int GetPatientCountBySite(string localSiteId1, string localSiteId2)
        {
            int retVal = -1;
            TraceLog.LogInformation("Patient.GetPatientCountBySite Begin");
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (OdbcCommand getCountCommand = deConnection.CreateCommand())
                {
                    getCountCommand.CommandText = PatientCountStr;
                     getCountCommand.CommandType = System.Data.CommandType.Text;
                     retVal = (Int32)getCountCommand.ExecuteScalar();
                }
            }
            else
            {
                TraceLog.LogError("Patient.GetPatientCountBySite: Connection is not open.");
            }
            return retVal;
        }

        /// <summary>
        /// Reads by ordinal against GetStr; NULL columns leave the Patient property at its default,
        /// except Phone, which starts as "" so the fallback checks below can test its length.
        /// </summary>
        private Data.Common.Patient GetPatientFromReader(OdbcDataReader reader)
        {
             Data.Common.Patient retVal = new Data.Common.Patient();
             retVal.Phone = "";
            if(!reader.IsDBNull(0))
                retVal.LastName = reader.GetString(0).Trim();
            if(!reader.IsDBNull(1))
                retVal.FirstName = reader.GetString(1).Trim();
            if (!reader.IsDBNull(2))
                retVal.MiddleName = reader.GetString(2).Trim();
            if (!reader.IsDBNull(3))
                retVal.DOB = GetMinimizedDate(reader.GetDateTime(3));
            string SSN = null;
            if (!reader.IsDBNull(4))
                SSN = reader.GetString(4);
            // A blank SSN becomes ""; a 9-character one is dashed, e.g. "123456789" becomes
            // "123-45-6789". Any other length leaves SSN unset.
            if (string.IsNullOrWhiteSpace(SSN))
                retVal.SSN = "";
            else if (SSN.Length == 9)
                retVal.SSN = SSN.Substring(0, 3) + "-" + SSN.Substring(3, 2) + "-" + SSN.Substring(5, 4);
            if (!reader.IsDBNull(5))
                retVal.MRN = (reader.GetInt32(5)).ToString();
            if (!reader.IsDBNull(6))
                retVal.Address1 = reader.GetString(6).Trim();
            if (!reader.IsDBNull(7))
                retVal.Address2 = reader.GetString(7).Trim();
            if (!reader.IsDBNull(8))
                retVal.City = reader.GetString(8).Trim();
            if (!reader.IsDBNull(9))
                retVal.State = reader.GetString(9).Trim();
            if (!reader.IsDBNull(10))
                retVal.Zip = reader.GetString(10).Trim();
            if (!reader.IsDBNull(11))
                retVal.Phone = reader.GetString(11).Trim();
            // Phone falls back from the address phone (11) to pager (17) and then to otherphone
            // (18), taking the first non-empty value.
            if (retVal.Phone.Length<=0 && !reader.IsDBNull(17))
                retVal.Phone = reader.GetString(17).Trim();
            if (retVal.Phone.Length <= 0 && !reader.IsDBNull(18))
                retVal.Phone = reader.GetString(18).Trim();
            int Gender = -1;
            // The gender column is read as Int16; NULL keeps -1, which maps to "", as does any
            // code other than 1, 2 or 3.
            if (!reader.IsDBNull(12))
                Gender = reader.GetInt16(12);
            switch(Gender)
            {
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
                retVal.LastModified = GetMinimizedDate(reader.GetDateTime(13));
            else
            {
                // A patient without a modified timestamp gets DateTime.MinValue plus one day, so
                // it differs from the MinValue used for a missing LastUpload.
                retVal.LastModified = System.DateTime.MinValue;
                retVal.LastModified = retVal.LastModified.AddDays(1);
            }
            // The stored GUID text is parsed with the Guid constructor, which throws
            // FormatException on malformed text; a NULL leaves PatientGuid at its default.
            if (!reader.IsDBNull(14))
                retVal.PatientGuid = new Guid(reader.GetString(14).Trim());
            if (!reader.IsDBNull(15))
                retVal.LastUpload = GetMinimizedDate(reader.GetDateTime(15));
            else
                retVal.LastUpload = System.DateTime.MinValue;
            // When the address timestamp is later than the patient timestamp, LastModified takes
            // the address timestamp, so an address change alone marks the patient as modified.
            if (!reader.IsDBNull(16))
            {
                DateTime AddressAMT = GetMinimizedDate(reader.GetDateTime(16));
                if (AddressAMT > retVal.LastModified)
                    retVal.LastModified = AddressAMT; // Use the later of the address of patient AMTs
            }
            return retVal;
        }
    }
}
