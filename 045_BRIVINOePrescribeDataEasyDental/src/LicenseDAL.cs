/*
 * Reads and writes the eRx license record over the ODBC connection that EasyDentalDAL.Connect
 * assigns to deConnection, so Connect must succeed before any call. Get runs two queries in a
 * fixed order: GetLicenseData reads the base-table row into a License, then GetInUseCount counts
 * qualifying rows in erxUserBase_dat and stores that count as InUseProviders. Save parses
 * AgreementUserId1 as the row key and issues one UPDATE built with String.Format, reporting
 * success only when exactly one row changes. Both public methods check that the connection is
 * open, and otherwise log an error and return a default-constructed License or false.
 */
using System;
using System.Data;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.EasyDental
{
	/// <summary>
	/// LicenseDAL implements the ILicenseDAL interface
	/// </summary>
	class LicenseDAL : TableDAL, ILicenseDAL
	{
		// License SQL 
		private const string UpdateStr = "UPDATE ErxAllScriptsBaseTable SET ExpirationDate = '{0}', AllowedUsers = {1}, CurrentUsers = {2} WHERE ErxAllScriptsID = {3}";
		/// <summary>
		/// The braces are the ODBC outer-join escape. This string is used as-is and never passed
		/// through String.Format, so the braces stay literal. The columns are read by ordinal 0 to
		/// 5 in GetLicenseData, so any change to the select list must be matched there.
		/// </summary>
		private const string GetStr = "SELECT bt.AllowedUser, bt.WarnDays, bt.ErxAllScriptsId, bt.Enabled, bt.ExpirationDate, notes.Text FROM {oj ErxAllScriptBase_dat bt " 
													+ "LEFT OUTER JOIN Notes_dat notes on  notes.type = 63 and notes.noteid =1}";
		private const string GetCountStr = "SELECT COUNT(*) FROM erxUserBase_dat WHERE typeid<3 AND userguid <> ''";
		
		/// <summary>
		/// Retrieve the license information from Easy Dental 
		/// </summary>
		/// <returns>License object</returns>
		public License Get()
		{
			// When the connection is not open, this default-constructed License is returned
			// unchanged, so callers get an empty object rather than null.
			License license = new License();

			TraceLog.LogInformation("License.Get Begin");

			if (this.deConnection.State == System.Data.ConnectionState.Open) 
			{
				license = GetLicenseData();
				// The count is assigned after GetLicenseData has built the object, so it is added
				// to the values read from the base table.
				license.InUseProviders = GetInUseCount();
			}
			else 
			{
				TraceLog.LogError("License.Get: Connection is not open.");
			}

			return license;
		}

		/// <summary>
		/// Read the license base table
		/// </summary>
		/// <returns>License object populated from the table</returns>
		private License GetLicenseData()
		{
			TraceLog.LogInformation("LicenseDAL.GetLicenseData: Begin");

			License license = new License();

			using(OdbcCommand deCommand = deConnection.CreateCommand())
			{
				deCommand.CommandText = GetStr;
				TraceLog.LogInformation("GetStr: "+deCommand.CommandText);
				deCommand.CommandType = CommandType.Text;
				Encrypt(deCommand);

				using(OdbcDataReader reader = deCommand.ExecuteReader())
				{
					// Only the first row is read. If the query returns no rows, the License keeps
					// its default values.
					if (reader.Read())
					{
						// bt.AllowedUser
						if (!reader.IsDBNull(0)) 
						{
							license.AllowedProviders = reader.GetInt16(0);
						}
						// bt.WarnDays
						int warningDays = 0;
						if (!reader.IsDBNull(1)) 
						{
							warningDays = reader.GetInt16(1);
						}
						license.WarningDays = warningDays;
						// bt.ErxAllScriptsId
						if (!reader.IsDBNull(2)) 
						{
							license.AgreementUserId1 = reader.GetInt32(2).ToString();
						}
						// bt.Enabled
						if (!reader.IsDBNull(3)) 
						{
							int enabled = reader.GetInt32(3);
							// A zero Enabled flag overrides AllowedUser. For example, AllowedUser
							// 5 with Enabled 0 gives AllowedProviders 0. This works only because
							// column 3 is examined after column 0.
							if (enabled == 0)
								license.AllowedProviders = 0;
						}
						// bt.ExpirationDate
						license.ExpirationDate = DateTime.MaxValue;
						// notes.Text
						if (!reader.IsDBNull(5)) 
						{
							// Any non-empty note text counts as acceptance. An empty string or
							// NULL leaves AgreementAccepted at its default. ExpirationDate is set
							// to DateTime.MaxValue whatever the row holds.
							license.AgreementAccepted = (reader.GetString(5).Length > 0);
						}
					}
					reader.Close();
				}
			}

			TraceLog.LogInformation("LicenseDAL.GetLicenseData: End");

			return license;
		}

		/// <summary>
		/// GetInUseCount returns the number of eRx users
		/// </summary>
		/// <returns>int</returns>
		private int GetInUseCount() 
		{
			int licenseInUseCount = 0;

			using(OdbcCommand deCommand = deConnection.CreateCommand()) 
			{
				// Count the number of users
				deCommand.CommandText = GetCountStr;
				deCommand.CommandType = CommandType.Text;
				Encrypt(deCommand);

				// A COUNT(*) query returns one row, so the result is normally non-null. The null
				// guard keeps the count at 0 otherwise. Convert.ToInt32 accepts whichever integer
				// type the driver returns.
				object result = deCommand.ExecuteScalar();
				if (result != null)
				{
					licenseInUseCount = Convert.ToInt32(result);
				}
			}

			return licenseInUseCount;
		}



		/// <summary>
		/// Update the ErxAllScriptsBaseTable
		/// </summary>
		/// <returns>bool true if exactly one row was updated</returns>
		public bool Save(License license)
		{
			bool retVal = false;

			TraceLog.LogInformation("LicenseDAL.Save: Begin");

			int agreementUserId;
			// The id is formatted unquoted into the WHERE clause, so it must parse as Int32. For
			// example, "12" passes, while "" or "12a" returns false before the database is
			// touched.
			if (!Int32.TryParse(license.AgreementUserId1, out agreementUserId))
			{
				TraceLog.LogError("LicenseDAL.Save: Agreement user id is not numeric.");
				return retVal;
			}

			if (this.deConnection.State == System.Data.ConnectionState.Open)
			{
				using (OdbcCommand deCommand = deConnection.CreateCommand())
				{
					// The expiration written is DateTime.MaxValue formatted with the current
					// culture's short date pattern.
					deCommand.CommandText = String.Format(UpdateStr, 
															DateTime.MaxValue.ToShortDateString(),
															license.AllowedProviders,
															license.InUseProviders,
															agreementUserId);
					deCommand.CommandType = System.Data.CommandType.Text;

					Encrypt(deCommand);

					int rowsAffected = deCommand.ExecuteNonQuery();

					// Zero rows (no matching id) and several rows both leave the result false.
					if (rowsAffected == 1)
						retVal = true;
				}
			}
			else
			{
				TraceLog.LogError("LicenseDAL.Save: Connection is not open.");
			}

			TraceLog.LogInformation("LicenseDAL.Save: End");

			return retVal;
		}
	}
}
