/*
 * Moves eRx user records between SQL Anywhere stored procedures and User or UserListItem objects,
 * using the connection and parameter helpers inherited from TableDAL. Save, both Get overloads,
 * GetList and Delete first check that dvConnection is already open. If it is not, they log an
 * error and return false or null without touching the database, so the caller must open the
 * connection before calling them. Each query result row goes to one of two private mappers, which
 * read columns by position. Each mapper uses whether an integer id column is null to choose
 * between provider fields and staff fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using iAnywhere.Data.SQLAnywhere;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.Specialty
{
    /// <summary>
    /// Data access for users; the CreateParameter, ExecuteScalarProcedureInt and dvConnection
    /// members used below come from TableDAL, not from this class.
    /// </summary>
    public class UserDAL : TableDAL, IUserDAL
    {
        /// <summary>
        /// Procedure names are used as the command text with CommandType.StoredProcedure, so a
        /// renamed procedure only needs its constant changed here.
        /// </summary>
        private const string GetUserProcedureName = "dba.sp_erx_get_user";
        private const string SaveUserProcedureName = "dba.sp_erx_save_user";
        private const string GetUserListProcedureName = "dba.sp_erx_get_user_list";
        private const string GetTotalUserCountBySiteProcedureName = "dba.sp_erx_get_total_user_count_by_site";
        private const string GetUserByGuidProcedureName = "dba.sp_erx_get_user_by_guid";
        private const string DeleteUserProcedureName = "dba.sp_erx_delete_user";

        #region Public Methods

        /// <summary>
        /// Writes one user through the save procedure and returns true only when ExecuteNonQuery
        /// reports exactly one affected row. Zero rows, or more than one, give false, just as a
        /// closed connection does. Exceptions from conversion or execution are not caught and pass
        /// to the caller.
        /// </summary>
        public bool Save(User user)
        {
            bool returnValue = false;
            TraceLog.LogInformation("UserDAL.Save: Begin");

            // The open-state check comes before any command is built, so a closed or broken
            // connection never reaches ExecuteNonQuery.
            if (dvConnection.State == ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = SaveUserProcedureName;
                    command.CommandType = CommandType.StoredProcedure;

                    // Fourteen values are added with no parameter names, so the order of these Add
                    // calls is what the procedure receives; inserting or reordering one shifts
                    // every value after it onto the wrong argument.
                    List<SAParameter> parameters = new List<SAParameter>();
                    parameters.Add(CreateParameter(command, SADbType.LongVarchar,
                        user.LocalUserId1));
                    parameters.Add(CreateParameter(command, SADbType.Integer,
                        user.LocalProviderId1));
                    // An unset guid is sent as null instead of its text form, so the procedure can
                    // tell a new user apart from an existing one.
                    if (user.eRxUserGuid != Guid.Empty)
                    {
                        parameters.Add(CreateParameter(command, SADbType.LongVarchar,
                            user.eRxUserGuid.ToString()));
                    }
                    else
                    {
                        parameters.Add(CreateParameter(command, SADbType.LongVarchar,
                            null));
                    }
                    parameters.Add(CreateParameter(command, SADbType.LongVarchar,
                        user.eRxUserName));
                    parameters.Add(CreateParameter(command, SADbType.Bit,
                        user.AdminRights));
                    parameters.Add(CreateParameter(command, SADbType.SmallInt,
                        user.ProviderType));
                    parameters.Add(CreateParameter(command, SADbType.LongVarchar,
                        user.Email));
                    // The site id is held as a string and converted here: a null string becomes 0,
                    // and non-numeric text throws FormatException before the command runs.
                    parameters.Add(CreateParameter(command, SADbType.Integer,
                        Convert.ToInt32(user.LocalSiteId1)));
                    parameters.Add(CreateParameter(command, SADbType.DateTime,
                        user.LastUpload));
                    parameters.Add(CreateParameter(command, SADbType.Bit,
                        user.Enabled));
                    parameters.Add(CreateParameter(command, SADbType.DateTime,
                        user.LastModified));

                    // Normal Save
                    parameters.Add(CreateParameter(command, SADbType.LongVarchar,
                        user.eRxUserPassword));
                    parameters.Add(CreateParameter(command, SADbType.Bit,
                        user.Primary));
                    parameters.Add(CreateParameter(command, SADbType.Bit,
                        user.Confirmed));

                    command.Parameters.AddRange(parameters.ToArray());
                    // Parameters are attached in one AddRange just before execution, so the
                    // command is never run with only part of the list.
                    returnValue = (command.ExecuteNonQuery() == 1);
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Save: Connection is not open.");
                returnValue = false;
            }
            TraceLog.LogInformation("UserDAL.Save: End");
            return returnValue;
        }

        /// <summary>
        /// Looks a user up by local id and maps the first row only; any further rows are ignored.
        /// If no row comes back, the result is an empty new User rather than null, unlike the guid
        /// overload. Null is returned only when the connection is not open.
        /// </summary>
        public User Get(string localUserId1, string localUserId2)
        {
            User user = new User();
            TraceLog.LogInformation("User.Get Begin");

            if (this.dvConnection.State == ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = GetUserProcedureName;
                    command.CommandType = CommandType.StoredProcedure;
                    // Only localUserId1 is passed; the procedure takes a single argument here.
                    command.Parameters.Add(this.CreateParameter(command, SADbType.LongVarchar, localUserId1));

                    using (SADataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            user = this.GetUserFromReader(reader);
                            // Set after mapping so the returned user carries the id the caller
                            // asked with, overriding whatever column 31 held, including null.
                            user.LocalUserId1 = localUserId1;
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("User.Get: Connection is not open.");
                user = null;
            }

            return user;
        }

        /// <summary>
        /// Looks a user up by guid, passing the guid in its string form. Returns null both when no
        /// row matches and when the connection is closed, so callers must check for null either
        /// way.
        /// </summary>
        public User Get(Guid userGuid)
        {
            User user = new User();
            TraceLog.LogInformation("User.Get Begin");

            if (this.dvConnection.State == ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = GetUserByGuidProcedureName;
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(this.CreateParameter(command, SADbType.LongVarchar,
                        userGuid.ToString()));

                    using (SADataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            user = this.GetUserFromReader(reader);
                        }
                        else
                        {
                            user = null;
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("User.Get: Connection is not open.");
                user = null;
            }

            return user;
        }

        /// <summary>
        /// Returns one UserListItem per row for the site, in the order the procedure returns them.
        /// A site with no users gives an empty list, while a closed connection gives null, so
        /// callers must handle both.
        /// </summary>
        public List<UserListItem> GetList(string localSiteId1, string localSiteId2)
        {
            List<UserListItem> userList = new List<UserListItem>();
            TraceLog.LogInformation("User.GetList Begin");

            if (this.dvConnection.State == ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = GetUserListProcedureName;
                    command.CommandType = CommandType.StoredProcedure;
                    // Same conversion rule as Save: null becomes 0 and non-numeric text throws
                    // before the reader opens.
                    int siteId = Convert.ToInt32(localSiteId1);
                    command.Parameters.Add(this.CreateParameter(command, SADbType.Integer,
                        siteId));

                    using (SADataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            userList.Add(this.GetUserListItemFromReader(reader));
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("User.GetList: Connection is not open.");
                userList = null;
            }

            return userList;
        }

        public int GetTotalUserCountBySite(string localSiteId1, string localSiteId2)
        {
            int value;
            SAParameter[] parameterArray = new SAParameter[1];
            parameterArray[0] = new SAParameter("@site_id", Convert.ToInt32(localSiteId1));

            value = this.ExecuteScalarProcedureInt(GetTotalUserCountBySiteProcedureName,
                parameterArray);

            return value;
        }

        #endregion Public Methods

        #region Private Methods

        // Get user
        // 0 = local_provider.internal_provider_id
        // 1 = epcs.user_guid
        // 2 = epcs.schedule_2
        // 3 = epcs.schedule_3
        // 4 = epcs.schedule_4
        // 5 = epcs.schedule_5
        // 6 = local_provider.admin_rights
        // 7 = local_provider.provider_type
        // 8 = local_provider.last_modified
        // 9 = local_provider.email
        // 10 = local_provider.site_id
        // 11 = local_provider.last_upload
        // 12 = local_provider.first_name
        // 13 = local_provider.last_name
        // 14 = erx_provider.first_name
        // 15 = erx_provider.last_name
        // 16 = erx_provider.title
        // 17 = erx_provider.specialty_cd
        // 18 = erx_provider.email
        // 19 = erx_provider.npi
        // 20 = erx_provider.dea
        // 21 = license.state_lic_number
        // 22 = erx_provider.dea_expire_d
        // 23 = license.issuing_state
        // 24 = license.last_modified
        // 25 = license.expires_d
        // 26 = erx_provider.last_modified
        // 27 = erx_user.user_id
        // 28 = erx_provider.suffix
        // 29 = license.license_id
        // 30 = local_provider.enabled
        // 31 = local_provider.local_user_id
        // 32 = erx_user.user_password
        // 33 = local_provider.primary (HQ)
        private User GetUserFromReader(SADataReader reader)
        {
            // Builds a User from one row of either get procedure. Every column is read only when
            // it is not DBNull, so null columns leave the property at its default. Column 0 picks
            // whether the provider columns or the local staff columns fill the names and email.
            User user = new User();
            int? intUserId = null;

            if (!reader.IsDBNull(0))
            {
                intUserId = reader.GetInt32(0);
            }
            if (!reader.IsDBNull(1))
            {
                // new Guid(string) throws FormatException if the stored text is not in a guid
                // format, which aborts the whole Get call.
                user.eRxUserGuid = new Guid(reader.GetString(1));
            }
            if (!reader.IsDBNull(2))
            {
                user.DeaSchedule2 = reader.GetBoolean(2);
            }
            if (!reader.IsDBNull(3))
            {
                user.DeaSchedule3 = reader.GetBoolean(3);
            }
            if (!reader.IsDBNull(4))
            {
                user.DeaSchedule4 = reader.GetBoolean(4);
            }
            if (!reader.IsDBNull(5))
            {
                user.DeaSchedule5 = reader.GetBoolean(5);
            }
            if (!reader.IsDBNull(6))
            {
                user.AdminRights = reader.GetBoolean(6);
            }
            if (!reader.IsDBNull(7))
            {
                user.ProviderType = (ProviderType)reader.GetInt32(7);
            }
            if (!reader.IsDBNull(10))
            {
                // Kept as a string so Save can convert it back with Convert.ToInt32 without loss.
                user.LocalSiteId1 = reader.GetInt32(10).ToString();
            }
            if (!reader.IsDBNull(11))
            {
                user.LastUpload = reader.GetDateTime(11);
            }

            // The internal provider id indicates provider vs staff
            if (intUserId != null)
            {
                // User
                user.LocalProviderId1 = intUserId.ToString();

                // Provider rows take names, title, email and licence data from the erx_provider
                // and license columns; the local_provider name and email columns 9, 12 and 13 are
                // not read on this path.
                if (!reader.IsDBNull(14))
                {
                    user.FirstName = reader.GetString(14);
                }
                if (!reader.IsDBNull(15))
                {
                    user.LastName = reader.GetString(15);
                }
                if (!reader.IsDBNull(16))
                {
                    user.Title = reader.GetString(16);
                }

                // Specialty: 'S' = Surgeon is stored as OMF, otherwise US
                string temp = "";

                if (!reader.IsDBNull(17))
                {
                    temp = reader.GetString(17);
                }
                // Case-sensitive test: "S" gives OMF, while "s", "P", or a null column (which
                // leaves temp empty) all give US.
                user.SpecialtyCd = (temp == "S") ? "OMF" : "US";

                if (!reader.IsDBNull(18))
                {
                    user.Email = reader.GetString(18);
                }
                if (!reader.IsDBNull(19))
                {
                    user.Npi = reader.GetString(19);
                }
                if (!reader.IsDBNull(20))
                {
                    user.Dea = reader.GetString(20);
                }
                if (!reader.IsDBNull(21))
                {
                    user.StateLicenseNumber = reader.GetString(21);
                }
                if (!reader.IsDBNull(22))
                {
                    user.DeaExpireDate = reader.GetDateTime(22);
                }
                if (!reader.IsDBNull(23))
                {
                    user.IssuingState = reader.GetString(23);
                }
                if (!reader.IsDBNull(25))
                {
                    user.StateLicenseExpireDate = reader.GetDateTime(25);
                }
                if (!reader.IsDBNull(28))
                {
                    user.Suffix = reader.GetString(28);
                }
                // Length is measured after trimming, and only long values are rewritten: "  Jr.  "
                // trims to 3 characters and is kept as read, untrimmed; "Esquire " trims to 7
                // characters and becomes "Esquir".
                if (!string.IsNullOrWhiteSpace(user.Suffix) && user.Suffix.Trim().Length > 6)
                {
                    user.Suffix = user.Suffix.Trim().Substring(0, 6);	// Truncate suffix of > 6 chars
                }

            }
            else
            {
                // Staff
                if (!reader.IsDBNull(9))
                {
                    // Staff rows have no erx_provider data here, so email and names come from
                    // local_provider and SpecialtyCd, Title and licence fields stay at their
                    // defaults.
                    user.Email = reader.GetString(9);
                }
                if (!reader.IsDBNull(12))
                {
                    user.FirstName = reader.GetString(12);
                }
                if (!reader.IsDBNull(13))
                {
                    user.LastName = reader.GetString(13);
                }
            }

            // Dates
            DateTime maxDate = DateTime.MinValue;
            // LastModified is the latest of three row timestamps. A null column leaves its slot at
            // DateTime.MinValue, so it can never win. For example, columns 8, 24 and 26 holding
            // 2020-01-05, null and 2021-03-01 give 2021-03-01. If all three are null, the result
            // is DateTime.MinValue.
            DateTime[] dateArray = new DateTime[3];
            if (!reader.IsDBNull(8))
            {
                dateArray[0] = reader.GetDateTime(8);
            }
            if (!reader.IsDBNull(24))
            {
                dateArray[1] = reader.GetDateTime(24);
            }
            if (!reader.IsDBNull(26))
            {
                dateArray[2] = reader.GetDateTime(26);
            }
            foreach (DateTime date in dateArray)
            {
                if (date > maxDate)
                {
                    maxDate = date;
                }
            }
            user.LastModified = maxDate;

            if (!reader.IsDBNull(27))
            {
                user.eRxUserName = reader.GetString(27);
            }
            if (!reader.IsDBNull(29))
            {
                // Same guid parsing rule as column 1: malformed text throws FormatException.
                user.LicenseId = new Guid(reader.GetString(29));
            }
            if (!reader.IsDBNull(30))
            {
                user.Enabled = reader.GetBoolean(30);
            }
            if (!reader.IsDBNull(31))
            {
                // Get(string, string) overwrites this value afterwards with its own argument;
                // Get(Guid) keeps it.
                user.LocalUserId1 = reader.GetString(31);
            }
            if (!reader.IsDBNull(32))
            {
                user.eRxUserPassword = reader.GetString(32);
            }

            if (!reader.IsDBNull(33))
            {
                user.Primary = reader.GetBoolean(33);
            }
            if (!reader.IsDBNull(34))
            {
                user.Confirmed = reader.GetBoolean(34);
            }

            return user;
        }
        #endregion Private Methods
        
        /// <summary>
        /// Builds a list item from one row of the list procedure, whose column layout differs from
        /// the get procedures: 0 local user id, 1 enabled, 2 integer id, 3 local user name, 4 and 5
        /// staff names, 6 display id, 7 to 9 local last name, first name and suffix, 10 and 11
        /// flags. Every text field starts as an empty string, so a null column prints as nothing in
        /// FullName.
        /// </summary>
        private UserListItem GetUserListItemFromReader(SADataReader reader)
        {
            UserListItem user = new UserListItem();
            String staffDisplayId = "";
            String firstName = "";
            String lastName = "";
            String firstNameLocal = "";
            String lastNameLocal = "";
            String suffixLocal = "";
            String displayId = "";
            int? intUserId = null;

            if (!reader.IsDBNull(0))
            {
                user.LocalUserId1 = reader.GetString(0);
            }
            if (!reader.IsDBNull(1))
            {
                user.Enabled = reader.GetBoolean(1);
            }
            if (!reader.IsDBNull(2))
            {
                // A non-null column 2 marks the row as a provider and chooses the name format and
                // display id below.
                intUserId = reader.GetInt32(2);
            }
            if (!reader.IsDBNull(3))
            {
                user.LocalUserName = reader.GetString(3);
            }
            if (!reader.IsDBNull(4))
            {
                firstName = reader.GetString(4);
            }
            if (!reader.IsDBNull(5))
            {
                lastName = reader.GetString(5);
            }
            if (!reader.IsDBNull(6))
            {
                displayId = reader.GetString(6);
            }
            if (!reader.IsDBNull(7))
            {
                lastNameLocal = reader.GetString(7);
            }
            if (!reader.IsDBNull(8))
            {
                firstNameLocal = reader.GetString(8);
            }
            if (!reader.IsDBNull(9))
            {
                suffixLocal = reader.GetString(9);
            }

            // Primary and confirmed flags
            if (!reader.IsDBNull(10))
            {
                user.Primary = reader.GetBoolean(10);
            }
            if (!reader.IsDBNull(11))
            {
                user.Confirmed = reader.GetBoolean(11);
            }


            // Provider format is "last suffix, first": Last, Jr and First give "Last Jr, First",
            // and an empty suffix leaves a space before the comma, as in "Last , First".
            if (intUserId != null)
            {
                // User
                user.FullName = string.Format("{0} {1}, {2}", lastNameLocal, suffixLocal, firstNameLocal);
                user.DisplayId = displayId;
            }
            else
            {
                // Staff
                user.FullName = string.Format("{0}, {1}", lastName, firstName);
                // Staff items get an empty display id.
                user.DisplayId = staffDisplayId;
            }

            return user;
        }
        

        #region IUserDAL Members
        /// <summary>
        /// Removes a user through the delete procedure, passing localUserId1 as its single
        /// parameter. Returns true and logs success only when exactly one row is affected. A closed
        /// connection logs an error and returns false without executing anything.
        /// </summary>
        public bool Delete(string localUserId1, string localUserId2)
        {
            bool returnValue = false;
            TraceLog.LogInformation("UserDAL.Delete: Begin");

            if (dvConnection.State == ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = DeleteUserProcedureName;
                    command.CommandType = CommandType.StoredProcedure;

                    List<SAParameter> parameters = new List<SAParameter>();
                    parameters.Add(CreateParameter(command, SADbType.Integer,
                        localUserId1));
                    command.Parameters.AddRange(parameters.ToArray());
                    // A user id that matches no row gives 0 affected rows and so false, with no
                    // exception raised here.
                    returnValue = (command.ExecuteNonQuery() == 1);
                    if (returnValue)
                    {
                        TraceLog.LogInformation("UserDAL.Delete: User deleted successfully");
                    }
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Delete: Connection is not open.");
                returnValue = false;
            }
            TraceLog.LogInformation("UserDelete.Save: End");
            return returnValue;
        }

        public string FullNameFormat
        {
            get { return ""; }
        }

        #endregion
    }
}
