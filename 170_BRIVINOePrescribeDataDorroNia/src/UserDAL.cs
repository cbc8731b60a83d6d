/*
 * Reads, saves, counts and deletes user records through stored procedures on deConnection, which
 * callers must open beforehand. Save, Delete, GetList and both Get overloads first check that the
 * connection is open. When it is not, they log an error and return false or null. Callers pass the
 * two-part local user or site ids as numeric strings, which are converted to integers for the
 * procedure parameters. Rows that come back become User or UserListItem objects through private
 * reader methods that rely on fixed column positions. The two single-user lookups use different
 * readers because only the guid lookup's result set carries the local user ids.
 */
namespace BRIVINO.ePrescribe.Data.DorroNia
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;

	using BRIVINO.ePrescribe.Common;
	using BRIVINO.ePrescribe.Data.Common;
	using CommandType = System.Data.CommandType;


	public class UserDAL : TableDAL, IUserDAL
	{
		/// <summary>
		/// eRx stored procedures that is used to store, retrieve and update user records in DorroNia database.
		/// </summary>
		private const string GetUserProcedureName = "sp_erx_get_user";
		private const string SaveUserProcedureName = "sp_erx_save_user";
		private const string GetUserListProcedureName = "sp_erx_get_user_list";
		private const string GetTotalUserCountBySiteProcedureName = "sp_erx_get_user_count_by_site";
		private const string DeleteUserProcedureName = "sp_erx_delete_user";
        /// <summary>
        /// Used by Get(Guid). Its result set is read with the local user ids in columns 27 and 28,
        /// which the lookup by local ids does not read.
        /// </summary>
        private const string GetUserByGuidProcedureName = "sp_erx_get_user_by_guid";

		#region Public methods
		/// <summary>
		/// This function saves a user in DorroNia database.
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		public bool Save(Data.Common.User user)
		{
			// Stays false unless the procedure reports exactly one affected row, so zero rows,
			// several rows or a closed connection all give false.
			bool retValue = false;
			TraceLog.LogInformation("UserDAL.Save: Begin");
			// Nothing here opens the connection, so the caller must open deConnection before
			// calling Save, or no command is built.
			if (this.deConnection.State == ConnectionState.Open)
			{
				using (SqlCommand command = this.deConnection.CreateCommand())
				{
					// Establish Command
					command.CommandText = UserDAL.SaveUserProcedureName;
					command.CommandType = CommandType.StoredProcedure;

					// Set Input Parameters
					SqlParameter[] myParams = new SqlParameter[13];
					// Both local user id parts must hold integer text. Convert.ToInt32 throws
					// FormatException for text such as "abc" and turns a null string into 0.
					myParams[0] = new SqlParameter("@uRscID", Convert.ToInt32(user.LocalUserId1));
					myParams[1] = new SqlParameter("@RscDB", Convert.ToInt32(user.LocalUserId2));

					// A guid left unset is not converted to text; the parameter is given a null
					// value instead.
					if (user.eRxUserGuid != Guid.Empty)
					{
						myParams[2] = new SqlParameter("@user_guid", user.eRxUserGuid.ToString());
					}
					else
					{
						myParams[2] = new SqlParameter("@user_guid", null);
					}

					myParams[3] = new SqlParameter("@user_name", user.eRxUserName);
					myParams[4] = new SqlParameter("@admin_rights", user.AdminRights);
					myParams[5] = new SqlParameter("@provider_type", user.ProviderType);

					// Site ids are passed as given, without the integer conversion applied to the
					// user ids above.
					myParams[6] = new SqlParameter("@ClinicID", user.LocalSiteId1);
					myParams[7] = new SqlParameter("@ClinicDB", user.LocalSiteId2);

					myParams[8] = new SqlParameter("@last_upload", user.LastUpload);
					myParams[9] = new SqlParameter("@enabled", user.Enabled);
					myParams[10] = new SqlParameter("@Password", user.eRxUserPassword);
					myParams[11] = new SqlParameter("@PrimaryFlag", user.Primary);
					myParams[12] = new SqlParameter("@Confirmed", user.Confirmed);
					command.Parameters.AddRange(myParams);
					// ExecuteNonQuery returns the affected row count, and only a count of exactly
					// 1 is treated as success.
					if (command.ExecuteNonQuery() == 1)
					{
						retValue = true;
					}
				}
			}
			else
			{
				TraceLog.LogError("UserDAL.Save: Connection is not open.");
				retValue = false;
			}
			TraceLog.LogInformation("UserDAL.Save: End");
			return retValue;
		}

		/// <summary>
		/// This function retrieves the user records from DorroNia database.
		/// </summary>
		/// <param name="localUserId1"></param>
		/// <param name="localUserId2"></param>
		/// <returns></returns>
		public Data.Common.User Get(string localUserId1, string localUserId2)
		{
			// Remains null when no row matches or the connection is closed, so callers must check
			// for null.
			Data.Common.User retValue = null;
			TraceLog.LogInformation("User.Get Begin");
			if (this.deConnection.State == ConnectionState.Open)
			{
				using (SqlCommand command = this.deConnection.CreateCommand())
				{
					// Establish Command
					command.CommandText = UserDAL.GetUserProcedureName;
					command.CommandType = CommandType.StoredProcedure;

					// Set Input Parameters
					SqlParameter[] myParams = new SqlParameter[2];
					myParams[0] = new SqlParameter("@uRscID", Convert.ToInt32(localUserId1));
					myParams[1] = new SqlParameter("@RscDB", Convert.ToInt32(localUserId2));
					command.Parameters.AddRange(myParams);
					// Only the first row is read; any further rows from the procedure are ignored.
					using (SqlDataReader reader = command.ExecuteReader())
					{
						if (reader.Read())
						{
							// GetUserFromReader does not read the local user ids, so they are
							// copied from the arguments right after the row is mapped.
							retValue = this.GetUserFromReader(reader);

							retValue.LocalUserId1 = localUserId1;
							retValue.LocalUserId2 = localUserId2;
						}
						reader.Close();
					}
				}
			}
			else
			{
				TraceLog.LogError("User.Get: Connection is not open.");
				retValue = null;
			}
			return retValue;
		}

		/// <summary>
		/// This function retrieves the user records from DorroNia database.
		/// </summary>
		/// <param name="userGuid">User's Guid.</param>
		/// <returns></returns>
		public Data.Common.User Get(Guid userGuid)
		{
			Data.Common.User retValue = new Data.Common.User();
			TraceLog.LogInformation("User.Get Begin");
			if (this.deConnection.State == ConnectionState.Open)
			{
				using (SqlCommand command = this.deConnection.CreateCommand())
				{
					// Establish Command
					command.CommandText = UserDAL.GetUserByGuidProcedureName;
					command.CommandType = CommandType.StoredProcedure;

					// Set Input Parameters
					SqlParameter[] myParams = new SqlParameter[1];
					myParams[0] = new SqlParameter("@user_guid", userGuid.ToString());
					command.Parameters.AddRange(myParams);
					using (SqlDataReader reader = command.ExecuteReader())
					{
						// A matching row is mapped by GetUserFromReaderWithUserGuid, which also
						// reads the local user ids; no row gives null.
						if (reader.Read())
						{
							retValue = this.GetUserFromReaderWithUserGuid(reader);
							// The provider ids are set equal to the user ids just read, so a user
							// with ids 12 and 3 also gets provider ids 12 and 3.
							retValue.LocalProviderId1 = retValue.LocalUserId1;
							retValue.LocalProviderId2 = retValue.LocalUserId2;
						}
						else
						{
							retValue = null;
						}
						reader.Close();
					}
				}
			}
			else
			{
				TraceLog.LogError("User.Get: Connection is not open.");
				retValue = null;
			}
			return retValue;
		}

		/// <summary>
		/// This function retrieves all user records for given site.
		/// </summary>
		/// <param name="localSiteId1">Site Id 1.</param>
		/// <param name="localSiteId2">Site Id 2.</param>
		/// <returns></returns>
		public List<UserListItem> GetList(string localSiteId1, string localSiteId2)
		{
			// Starts empty, so a site without users yields an empty list, while a closed
			// connection replaces it with null.
			List<UserListItem> retValue = new List<UserListItem>();
			TraceLog.LogInformation("User.GetList Begin");
			if (this.deConnection.State == ConnectionState.Open)
			{
				using (SqlCommand command = this.deConnection.CreateCommand())
				{
					// Establish Command
					command.CommandText = UserDAL.GetUserListProcedureName;
					command.CommandType = CommandType.StoredProcedure;

					// Set Input Parameters
					SqlParameter[] myParams = new SqlParameter[2];
					// Site id strings must parse as integers; Convert.ToInt32 throws for
					// non-numeric text.
					myParams[0] = new SqlParameter("@ClinicID", Convert.ToInt32(localSiteId1));
					myParams[1] = new SqlParameter("@ClinicDB", Convert.ToInt32(localSiteId2));

					command.Parameters.AddRange(myParams);
					using (SqlDataReader reader = command.ExecuteReader())
					{
						// Adds one UserListItem per row, in the order the procedure returns them.
						while (reader.Read())
						{
							retValue.Add(this.GetUserListItemFromReader(reader));
						}
						reader.Close();
					}
				}
			}
			else
			{
				TraceLog.LogError("User.GetList: Connection is not open.");
				retValue = null;
			}
			return retValue;
		}

		/// <summary>
		/// This function reads user information from resultset.
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		private UserListItem GetUserListItemFromReader(SqlDataReader reader)
		{
			// Columns are read by position 0 to 9, so the procedure's column order must match; a
			// null column leaves the item's default value.
			UserListItem retValue = new UserListItem();
			if (!reader.IsDBNull(0))
			{
				retValue.LocalUserId1 = reader.GetInt32(0).ToString();
			}
			if (!reader.IsDBNull(1))
			{
				retValue.LocalUserId2 = reader.GetInt32(1).ToString();
			}
			if (!reader.IsDBNull(2))
			{
				retValue.Enabled = reader.GetBoolean(2);
			}
			if (!reader.IsDBNull(3))
			{
				retValue.DisplayId = reader.GetString(3);
			}
			if (!reader.IsDBNull(4))
			{
				retValue.LocalUserName = reader.GetString(4);
			}

			// construct user full name.
			string first = "";
			string last = "";
			string suffix = "";
			if (!reader.IsDBNull(5))
			{
				first = reader.GetString(5);
			}
			if (!reader.IsDBNull(6))
			{
				last = reader.GetString(6);
			}
			if (!reader.IsDBNull(7))
			{
				suffix = reader.GetString(7);
			}
			if (!reader.IsDBNull(8))
			{
				retValue.Primary = reader.GetBoolean(8);
			}
			if (!reader.IsDBNull(9))
			{
				retValue.Confirmed = reader.GetBoolean(9);
			}
			// Builds "last suffix, first". For example, Smith, Jr and Ann give "Smith Jr, Ann",
			// and with no suffix the result is "Smith , Ann".
			retValue.FullName = string.Format("{0} {1}, {2}", last, suffix, first);
			return retValue;
		}

		/// <summary>
		/// This function reads user from resultset.
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		private Data.Common.User GetUserFromReader(SqlDataReader reader)
		{
			// Maps columns 0 to 26 by position. GetUserFromReaderWithUserGuid repeats the same
			// layout, so a column change in the procedures must be made in both readers.
			Data.Common.User retValue = new Data.Common.User();
			if (!reader.IsDBNull(0))
			{
				// Column 0 holds the guid as a string, and new Guid throws FormatException if the
				// text is not a valid guid.
				retValue.eRxUserGuid = new Guid(reader.GetString(0));
			}
			if (!reader.IsDBNull(1))
			{
				// The four schedule flags are stored as small integers, and any nonzero value,
				// such as 1 or 2, becomes true.
				retValue.DeaSchedule2 = (reader.GetInt16(1) != 0);
			}
			if (!reader.IsDBNull(2))
			{
				retValue.DeaSchedule3 = (reader.GetInt16(2) != 0);
			}
			if (!reader.IsDBNull(3))
			{
				retValue.DeaSchedule4 = (reader.GetInt16(3) != 0);
			}
			if (!reader.IsDBNull(4))
			{
				retValue.DeaSchedule5 = (reader.GetInt16(4) != 0);
			}
			if (!reader.IsDBNull(5))
			{
				retValue.AdminRights = reader.GetBoolean(5);
			}
			if (!reader.IsDBNull(6))
			{
				// The short value is cast straight to ProviderType, so a number with no named
				// member still becomes an enum value.
				retValue.ProviderType = (ProviderType)reader.GetInt16(6);
			}
			if (!reader.IsDBNull(7))
			{
				retValue.LastModified = this.GetMinimizedDate(reader.GetDateTime(7));
			}
			if (!reader.IsDBNull(8))
			{
				// Site ids come back as integers and are stored as their decimal strings; 42
				// becomes "42".
				retValue.LocalSiteId1 = reader.GetInt32(8).ToString();
			}
			if (!reader.IsDBNull(9))
			{
				retValue.LocalSiteId2 = reader.GetInt32(9).ToString();
			}
			if (!reader.IsDBNull(10))
			{
				retValue.LastUpload = this.GetMinimizedDate(reader.GetDateTime(10));
			}
			if (!reader.IsDBNull(11))
			{
				retValue.LastName = reader.GetString(11);
			}
			if (!reader.IsDBNull(12))
			{
				retValue.FirstName = reader.GetString(12);
			}
			if (!reader.IsDBNull(13))
			{
				retValue.Title = reader.GetString(13);
			}
			if (!reader.IsDBNull(14))
			{
				retValue.Email = reader.GetString(14);
			}
			if (!reader.IsDBNull(15))
			{
				retValue.Npi = reader.GetString(15);
			}
			if (!reader.IsDBNull(16))
			{
				retValue.Dea = reader.GetString(16);
			}
			if (!reader.IsDBNull(17))
			{
				retValue.StateLicenseNumber = reader.GetString(17);
			}
			if (!reader.IsDBNull(18))
			{
				retValue.DeaExpireDate = this.GetMinimizedDate(reader.GetDateTime(18));
			}
			if (!reader.IsDBNull(19))
			{
				retValue.IssuingState = reader.GetString(19);
			}
			if (!reader.IsDBNull(20))
			{
				retValue.StateLicenseExpireDate = this.GetMinimizedDate(reader.GetDateTime(20));
			}

			if (!reader.IsDBNull(21))
			{
				retValue.eRxUserName = reader.GetString(21);
			}

			if (!reader.IsDBNull(22))
			{
				retValue.Suffix = reader.GetString(22);
			}

			if (!reader.IsDBNull(23))
			{
				retValue.Enabled = reader.GetBoolean(23);
			}

			if (!reader.IsDBNull(24))
			{
				retValue.eRxUserPassword = reader.GetString(24);
			}

			if (!reader.IsDBNull(25))
			{
				retValue.Primary = reader.GetBoolean(25);
			}

			if (!reader.IsDBNull(26))
			{
				retValue.Confirmed = reader.GetBoolean(26);
			}

			return retValue;
		}

		/// <summary>
		/// This function reads user from resultset.
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		private Data.Common.User GetUserFromReaderWithUserGuid(SqlDataReader reader)
		{
			// Uses the same column layout as GetUserFromReader for columns 0 to 26, plus the local
			// user ids in columns 27 and 28.
			Data.Common.User retValue = new Data.Common.User();
			if (!reader.IsDBNull(0))
			{
				retValue.eRxUserGuid = new Guid(reader.GetString(0));
			}
			if (!reader.IsDBNull(1))
			{
				retValue.DeaSchedule2 = (reader.GetInt16(1) != 0);
			}
			if (!reader.IsDBNull(2))
			{
				retValue.DeaSchedule3 = (reader.GetInt16(2) != 0);
			}
			if (!reader.IsDBNull(3))
			{
				retValue.DeaSchedule4 = (reader.GetInt16(3) != 0);
			}
			if (!reader.IsDBNull(4))
			{
				retValue.DeaSchedule5 = (reader.GetInt16(4) != 0);
			}
			if (!reader.IsDBNull(5))
			{
				retValue.AdminRights = reader.GetBoolean(5);
			}
			if (!reader.IsDBNull(6))
			{
				retValue.ProviderType = (ProviderType)reader.GetInt16(6);
			}
			if (!reader.IsDBNull(7))
			{
				retValue.LastModified = this.GetMinimizedDate(reader.GetDateTime(7));
			}
			if (!reader.IsDBNull(8))
			{
				retValue.LocalSiteId1 = reader.GetInt32(8).ToString();
			}
			if (!reader.IsDBNull(9))
			{
				retValue.LocalSiteId2 = reader.GetInt32(9).ToString();
			}
			if (!reader.IsDBNull(10))
			{
				retValue.LastUpload = this.GetMinimizedDate(reader.GetDateTime(10));
			}
			if (!reader.IsDBNull(11))
			{
				retValue.LastName = reader.GetString(11);
			}
			if (!reader.IsDBNull(12))
			{
				retValue.FirstName = reader.GetString(12);
			}
			if (!reader.IsDBNull(13))
			{
				retValue.Title = reader.GetString(13);
			}
			if (!reader.IsDBNull(14))
			{
				retValue.Email = reader.GetString(14);
			}
			if (!reader.IsDBNull(15))
			{
				retValue.Npi = reader.GetString(15);
			}
			if (!reader.IsDBNull(16))
			{
				retValue.Dea = reader.GetString(16);
			}
			if (!reader.IsDBNull(17))
			{
				retValue.StateLicenseNumber = reader.GetString(17);
			}
			if (!reader.IsDBNull(18))
			{
				retValue.DeaExpireDate = this.GetMinimizedDate(reader.GetDateTime(18));
			}
			if (!reader.IsDBNull(19))
			{
				retValue.IssuingState = reader.GetString(19);
			}
			if (!reader.IsDBNull(20))
			{
				retValue.StateLicenseExpireDate = this.GetMinimizedDate(reader.GetDateTime(20));
			}

			if (!reader.IsDBNull(21))
			{
				retValue.eRxUserName = reader.GetString(21);
			}

			if (!reader.IsDBNull(22))
			{
				retValue.Suffix = reader.GetString(22);
			}

			if (!reader.IsDBNull(23))
			{
				retValue.Enabled = reader.GetBoolean(23);
			}

			if (!reader.IsDBNull(24))
			{
				retValue.eRxUserPassword = reader.GetString(24);
			}

			if (!reader.IsDBNull(25))
			{
				retValue.Primary = reader.GetBoolean(25);
			}

			if (!reader.IsDBNull(26))
			{
				retValue.Confirmed = reader.GetBoolean(26);
			}

			if (!reader.IsDBNull(27))
			{
				// The ids are stored as strings, matching the string-typed ids that Get(string,
				// string) receives.
				retValue.LocalUserId1 = reader.GetInt32(27).ToString();
			}

			if (!reader.IsDBNull(28))
			{
				retValue.LocalUserId2 = reader.GetInt32(28).ToString();
			}

			return retValue;
		}
		#endregion

		/// <summary>
		/// This function gets the total number of usesr for given site.
		/// </summary>
		/// <param name="localSiteId1">local site id 1.</param>
		/// <param name="localSiteId2">local site id 2.</param>
		/// <returns></returns>
		public int GetTotalUserCountBySite(string localSiteId1, string localSiteId2)
		{
			// Set Input Parameters
			SqlParameter[] myParams = new SqlParameter[2];
			// Unlike the other operations, this one does no connection check of its own. Execution
			// and the integer result come from ExecuteScalarProcedureInt.
			myParams[0] = new SqlParameter("@ClinicID", Convert.ToInt32(localSiteId1));
			myParams[1] = new SqlParameter("@ClinicDB", Convert.ToInt32(localSiteId2));
			return this.ExecuteScalarProcedureInt(UserDAL.GetTotalUserCountBySiteProcedureName, myParams);
		}

		/// <summary>
		/// This function deletes a user in DorroNia database.
		/// </summary>
		/// <param name="localUserId1"></param>
		/// <param name="localUserId2"></param>
		/// <returns></returns>
		public bool Delete(string localUserId1, string localUserId2)
		{
			// Returns false unless exactly one row is deleted, so an unknown user (0 rows
			// affected) returns false without an error log.
			bool retValue = false;
			TraceLog.LogInformation("UserDAL.Delete: Begin");
			if (this.deConnection.State == ConnectionState.Open)
			{
				using (SqlCommand command = this.deConnection.CreateCommand())
				{
					// Establish Command
					command.CommandText = UserDAL.DeleteUserProcedureName;
					command.CommandType = CommandType.StoredProcedure;

					// Set Input Parameters
					SqlParameter[] myParams = new SqlParameter[2];
					// This procedure takes @UserID and @UserDB, named differently from the @uRscID
					// and @RscDB used by Save and Get.
					myParams[0] = new SqlParameter("@UserID", Convert.ToInt32(localUserId1));
					myParams[1] = new SqlParameter("@UserDB", Convert.ToInt32(localUserId2));
					command.Parameters.AddRange(myParams);
					retValue = (command.ExecuteNonQuery() == 1);
					if (retValue)
					{
						TraceLog.LogInformation("UserDAL.Delete: User deleted successfully");
					}
				}
			}
			else
			{
				TraceLog.LogError("UserDAL.Delete: Connection is not open.");
				retValue = false;
			}
			TraceLog.LogInformation("UserDelete.Save: End");
			return retValue;
		}

		/// <summary>
		/// This function returns user full name format.
		/// </summary>
		public string FullNameFormat
		{
			// Always returns an empty string.
			get { return ""; }
		}

	} // data access layer class definition.
} // namespace
