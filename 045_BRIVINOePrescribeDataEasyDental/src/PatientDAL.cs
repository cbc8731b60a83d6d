/*
 * Maps Easy Dental patients to Patient objects and keeps a companion row in ERXPatBase_dat that
 * links each local patient id to its eRx GUID and last upload time. Get joins Pat_dat,
 * ERXPatBase_dat and Address_dat for one numeric patient id. It hands the reader to
 * GetPatientFromReader, which trims text, formats the SSN and picks a 10-digit phone from three
 * columns. Save first counts companion rows for the id, then inserts or updates.
 * GetPatientCountBySite counts every row in ERXPatBase_dat. All queries run on the deConnection
 * that EasyDentalDAL.Connect assigns.
 */
using System;
using System.Data;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BRIVINO.ePrescribe.Data.EasyDental
{
	/// <summary>
	/// PatientDAL implements the IPatient interface
	/// </summary>
	class PatientDAL : TableDAL, IPatientDAL
	{
		// Patient SQL 
		private const string CountStr = "SELECT COUNT(*) FROM ERXPatBase_dat WHERE ERXPatBase_dat.PatId = {0}";
		private const string InsertStr = "INSERT INTO ERXPatBase_dat (PatId, PatGUID, LastUpload) VALUES({0}, '{1}', {2})";
		private const string UpdateStr = "UPDATE ERXPatBase_dat SET PatGuid= '{0}', lastupload = {1} WHERE PatId = {2}";
		
		/// <summary>
		/// The FROM source is a {0} placeholder because raw braces in a format string would be read
		/// as placeholders. Get passes the ODBC {oj ...} outer join in as an argument instead.
		/// Ordinals 0 to 16 are read by index in GetPatientFromReader.
		/// </summary>
		private const string GetStr = "SELECT p.LastName, p.FirstName, p.MI, p.Birthdate, p.SSN, p.patid, a.Street, a.Street2, " +
			"a.City, a.State, a.Zip, a.Phone, p.Gender, e.patguid, e.LastUpload, p.pager, p.otherphone "+
			"FROM {0} , Address_dat a where (p.AddressId = a.AddressId) AND p.PatID = {1}";

        private const string PatientCountStr = "SELECT count(*) from ERXPatBase_dat";

		/// <summary>
		/// Save a patient to the database.
		/// </summary>
		/// <param name="patient">Patient</param>
		/// <returns>bool</returns>
		public bool Save(Patient patient)
		{
			bool retVal = false;

			TraceLog.LogInformation("PatientDAL.Save: Begin");

			int patientId;
			// The id is formatted unquoted into every statement, so it must parse as Int32.
			// Anything else returns false before any query runs.
			if (!Int32.TryParse(patient.LocalPatientId1, out patientId))
			{
				TraceLog.LogError("PatientDAL.Save: PatId is not numeric");
				return retVal;
			}

			if (this.deConnection.State == System.Data.ConnectionState.Open)
			{
				using (OdbcCommand deCommand = deConnection.CreateCommand())
				{
					deCommand.CommandText = String.Format(CountStr, patientId);
					deCommand.CommandType = CommandType.Text;

					Encrypt(deCommand);
					int numRows = 0;
					object result = deCommand.ExecuteScalar();
					if (result != null)
					{
						// Parsing through ToString accepts whatever numeric type the driver
						// returns. If parsing fails, numRows stays 0, which leads to an insert.
						Int32.TryParse(result.ToString(), out numRows);
					}

					// Properly format a datetime string because EasyDental is so literal
					string newDate = "{ ts '" + patient.LastUpload.ToString("yyyy-MM-dd HH:mm:ss") + "' }";
					// A count of 0 inserts a companion row and a count of 1 updates it. A higher
					// count is only logged, and the method returns false without writing.
					if (numRows == 0)
					{
						// Add erx patient id to new patient
						deCommand.CommandText = String.Format(InsertStr, 
							patientId, 
							patient.PatientGuid.ToString(),
							newDate
							);
						// The insert stores patient.LastUpload in the ODBC { ts '...' } escape
						// built above.
						TraceLog.LogInformation("PatientDAL.Save: CommandText = "+deCommand.CommandText);

						Encrypt(deCommand);
						int rowsAffected = deCommand.ExecuteNonQuery();
						if (rowsAffected == 1) 
						{
							retVal = true;
						}
					}
					else if (numRows == 1)
					{
						// Update patient id
						newDate = "{ ts '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' }";
						// The update overwrites that date with the current local time rather than
						// patient.LastUpload, in the same escape format.
						deCommand.CommandText = String.Format(UpdateStr, 
							patient.PatientGuid.ToString(),
							newDate,
							patientId
							);
						// Encrypt runs again because CommandText was replaced after the count
						// query.
						Encrypt(deCommand);
						int rowsAffected = deCommand.ExecuteNonQuery();
						if (rowsAffected == 1) 
						{
							retVal = true;
						}
					}
					else
					{
						TraceLog.LogError("PatientDAL.Save: PatId is not unique");
					}
				}
			}
			else 
			{
				TraceLog.LogError("PatientDAL.Save: Connection is not open.");
			}

			TraceLog.LogInformation("PatientDAL.Save: End");
			return retVal;
		}

		/// <summary>
		/// Get Patient details
		/// </summary>
		/// <param name="localPatientId1">local patient id</param>
		/// <param name="localPatientId2">local patient id</param>
		/// <param name="localSiteId1">local site id</param>
		/// <param name="localSiteId2">local site id</param>
		/// <returns>Patient</returns>
       public Patient Get(string localPatientId1, string localPatientId2, string localSiteId1, string localSiteId2)
		{
			// Stays null when the id is non-numeric, the connection is closed, or no row matches.
			Patient patient = null;
			TraceLog.LogInformation("Patient.Get Begin");

			int patientId;
			if (!Int32.TryParse(localPatientId1, out patientId))
			{
				TraceLog.LogError("Patient.Get: PatId is not numeric");
				return patient;
			}

			if (deConnection.State == System.Data.ConnectionState.Open) 
			{
				using(OdbcCommand deCommand = deConnection.CreateCommand()) 
				{
					// The left outer join keeps patients that have no companion row. For those,
					// e.patguid and e.LastUpload are NULL, so PatientGuid is left unset and
					// LastUpload becomes DateTime.MinValue. The address match in the WHERE clause
					// drops a patient whose AddressId has no Address_dat row.
					deCommand.CommandText = String.Format(GetStr, "{oj Pat_dat p LEFT OUTER JOIN ERXPatBase_dat e ON p.patid = e.patid}", patientId);
					deCommand.CommandType = CommandType.Text;
					Encrypt(deCommand);
					using(OdbcDataReader reader = deCommand.ExecuteReader())
					{
						if (reader.Read())
						{
							patient = GetPatientFromReader(reader);
							// LocalPatientId1 is copied from the argument, and LastModified is set
							// to the current UTC time on every read.
							patient.LocalPatientId1 = localPatientId1;
							patient.LastModified = DateTime.UtcNow;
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
       /// Get the total number of patients at a site
       /// </summary>
       /// <param name="localSiteId1">local site id</param>
       /// <param name="localSiteId2">local site id</param>
       /// <returns>integer</returns>
       public int GetPatientCountBySite(string localSiteId1, string localSiteId2)
       {
           // Stays -1 when the connection is closed. The (int) cast unboxes, so the driver must
           // return the count as Int32.
           int patientCount = -1;
           TraceLog.LogInformation("Patient.GetPatientCountBySite Begin");
           if (deConnection.State == System.Data.ConnectionState.Open)
           {
               using (OdbcCommand deCommand = deConnection.CreateCommand())
               {
                   // Count the number of erxPatients
                   deCommand.CommandText = PatientCountStr;
				   deCommand.CommandType = System.Data.CommandType.Text;
                   Encrypt(deCommand);
                   patientCount = (int)deCommand.ExecuteScalar();
               }
           }
           else
           {
               TraceLog.LogError("Patient.GetPatientCountBySite: Connection is not open.");
           }
           return patientCount;
       }
       
		/// <summary>
		/// Reads the result set into the provided PatientDAL object.
		/// </summary>
		/// <param name="reader">OdbcDataReader</param>
		/// <returns>Patient</returns>
		private Patient GetPatientFromReader(OdbcDataReader reader)
		{
			Patient patient = new Patient();
			// Phone starts empty so the fallback checks below begin from "no number" when the
			// address phone is NULL.
			patient.Phone = ""; // no phone yet
			// p.LastName
			if (!reader.IsDBNull(0)) 
			{
				patient.LastName = reader.GetString(0).Trim();
			}
			// p.FirstName
			if (!reader.IsDBNull(1)) 
			{
				patient.FirstName = reader.GetString(1).Trim();
			}
			// p.MI
			if (!reader.IsDBNull(2)) 
			{
				patient.MiddleName = reader.GetString(2).Trim();
			}
			// p.Birthdate
			if (!reader.IsDBNull(3)) 
			{
				patient.DOB = GetMinimizedDate(reader.GetDateTime(3));
			}
			// p.SSN
			string ssnString = null;
			if (!reader.IsDBNull(4)) 
			{
				ssnString = reader.GetString(4).Trim();
			}
			// A blank SSN becomes "". A 9-character SSN is dashed, for example "123456789" becomes
			// "123-45-6789". Any other length leaves SSN unset.
			if (string.IsNullOrWhiteSpace(ssnString)) 
			{
				patient.SSN = "";
			}
			else 
			{
				// format 
				if (ssnString.Length == 9) 
				{
					patient.SSN = ssnString.Substring(0,3)+"-"+ssnString.Substring(3,2)+"-"+ssnString.Substring(5,4);
				}
			}
			// p.patid
			if (!reader.IsDBNull(5)) 
			{
				// MRN is the numeric patid rendered as text.
				patient.MRN = reader.GetInt32(5).ToString();
			}
			// a.Street
			if (!reader.IsDBNull(6)) 
			{
				patient.Address1 = reader.GetString(6).Trim();
			}
			// a.Street2
			if (!reader.IsDBNull(7)) 
			{
				patient.Address2 = reader.GetString(7).Trim();
			}
			// a.City
			if (!reader.IsDBNull(8)) 
			{
				patient.City = reader.GetString(8).Trim();
			}
			// a.State
			if (!reader.IsDBNull(9)) 
			{
				patient.State = reader.GetString(9).Trim();
			}
			// a.Zip
			if (!reader.IsDBNull(10)) 
			{
				patient.Zip = reader.GetString(10).Trim();
			}
			// a.Phone
			if (!reader.IsDBNull(11)) 
			{
				// Phone sources are tried in order: address phone, then pager (ordinal 15), then
				// other phone (ordinal 16). Each is stripped to digits and kept only at exactly
				// 10. For example, "(555) 123-4567" becomes "5551234567" and is kept, while
				// "123-4567" becomes "1234567" and is cleared so the next source is tried.
				patient.Phone = GetNumbersOnly(reader.GetString(11).Trim());
				if (patient.Phone != null && patient.Phone.Length != 10) 
				{
					patient.Phone = ""; //get a phone number later on
				}
			}

			if ((patient.Phone == null || patient.Phone.Length == 0)) 
			{
				// p.Pager
				if (!reader.IsDBNull(15)) 
				{
					patient.Phone = GetNumbersOnly(reader.GetString(15).Trim());
				}

				if (patient.Phone != null && patient.Phone.Length != 10) 
				{
					patient.Phone = ""; //get a phone # later
				}
			}

			if ((patient.Phone == null || patient.Phone.Length == 0)) 
			{
				// p.OtherPhone
				if (!reader.IsDBNull(16)) 
				{
					patient.Phone = GetNumbersOnly(reader.GetString(16).Trim());
				}

				if (patient.Phone != null && patient.Phone.Length != 10) 
				{
					patient.Phone = "";
				}
			}
			
			if (patient.Phone == null || patient.Phone.Length != 10) 
			{
				// The dialog appears when none of the three sources gave 10 digits. It is modal,
				// so Get does not return until the user dismisses it.
				MessageBox.Show("No phone number included. Phone numbers must be 10 digits", "Easy Dental", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			// p.Gender
			if (!reader.IsDBNull(12)) 
			{
				patient.Gender = reader.GetString(12).Trim();
			}
			// e.PatGUID
			if (!reader.IsDBNull(13)) 
			{
				// new Guid throws FormatException if the stored text is not a valid GUID.
				patient.PatientGuid = new Guid(reader.GetString(13).Trim());
			}
			// e.LastUpload
			if (!reader.IsDBNull(14)) 
			{
				patient.LastUpload = GetMinimizedDate(reader.GetDateTime(14));
			}
			else 
			{
				// A missing companion row or a NULL upload time both yield DateTime.MinValue.
				patient.LastUpload = DateTime.MinValue;
			}

			// Replace phone with pager
			if (patient.Phone.Length==0 && !reader.IsDBNull(15)) 
			{
				// If Phone is still empty here, the raw trimmed pager text is used without digit
				// stripping or the 10-digit check, and failing that the raw other-phone text.
				patient.Phone = reader.GetString(15).Trim();
			}

			// Replace phone with OtherPhone
			if (patient.Phone.Length==0 && !reader.IsDBNull(16)) 
			{
				patient.Phone = reader.GetString(16).Trim();
			}

			return patient;
		}

		private string GetNumbersOnly(string subjectString)
		{
			// Numbers Only!
			string parsedValue = null;
			try 
			{
				// [^\d] matches each non-digit character, so Replace keeps only digits. The method
				// returns null only when an ArgumentException is caught.
				Regex regEx = new Regex(@"[^\d]");
				parsedValue = regEx.Replace(subjectString, "");
			}
			catch (ArgumentException) 
			{
			}
			return parsedValue;
		}
	}
}
