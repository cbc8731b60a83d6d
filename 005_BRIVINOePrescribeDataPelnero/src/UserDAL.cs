/*
 * Stores and loads ePrescribe user records in admin.ERXUser, joining provider data from admin.Rsc
 * and admin.ErxProvInfo, and maps rows to User and UserListItem entities. Like SiteDAL, it relies
 * on the inherited deConnection already being open and checks its state before each query. Save
 * chooses between insert and update by first counting rows for the user's uRscId, and Delete and
 * the id-based Get use the same key. Get(Guid) finds a user by the GUID text Save stored. GetStr
 * and GetGUIDStr share one select list, so GetUserFromReader serves both. Database errors here are
 * not caught and reach the caller.
 */
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace BRIVINO.ePrescribe.Data.Pelnero
{
    using BRIVINO.ePrescribe.Common;

    /// <summary>
    /// UserDAL class - this is where all DB accesses take place, and
    ///  the return values are mapped to the appropriate ePrescribe
    ///  data entities.
    /// </summary>
    internal class UserDAL : TableDAL, IUserDAL
    {
        #region Local Classes and Constants

        /// <summary>
        /// Gets the format that should be used when filling in the
        ///  'FullName' property of a User entity.
        ///  
        /// Valid value start with '{0}' for FirstName, '{1}' for MI, '{2}' for
        ///  LastName, '{3}' for Title, and '{4}' for Suffix.  They can
        ///  be in any order, and do not all need to be included.
        /// </summary>
        public string FullNameFormat { get { return "{2}, {0} {1} - {3}"; } }

        /// <summary>
        /// Counts the rows for one uRscId so that Save can choose between InsertStr and UpdateStr.
        /// </summary>
        private const string CountStr = "SELECT COUNT(*) FROM admin.ErxUser WHERE urscid = ?";
        /// <summary>
        /// Nine ? markers, bound in the order uRscId, UserGUID, username, AdminRights, TypeId,
        /// Enabled, Password, PrimaryFlag, Confirmed; lastupload comes from the database clock.
        /// </summary>
        private const string InsertStr = "INSERT INTO admin.ERXUser (uRscId, UserGUID, username, AdminRights, TypeId, Enabled, Password, PrimaryFlag, Confirmed, lastupload) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, SYSTIMESTAMP)";
        private const string DeleteStr = "DELETE FROM admin.ERXUser WHERE uRscId = ?";
        /// <summary>
        /// Ten markers: the nine SET values in InsertStr's order, then uRscId again for the WHERE
        /// clause.
        /// </summary>
        private const string UpdateStr = "UPDATE admin.ERXUser SET uRscId = ?, UserGUID = ?, username = ?, AdminRights = ?, TypeId = ?, Enabled = ?, Password = ?, PrimaryFlag = ?, Confirmed = ?, lastupload = SYSTIMESTAMP where uRscID = ?";
        /// <summary>
        /// Column order fixes GetUserFromReader's indexes 0 to 28. The condition on t.uRscId limits
        /// results to Rsc rows of type 1 or 2 that have a matching ERXUser row.
        /// </summary>
        private const string GetStr = "SELECT t.UserGUID, i.DeaSchedule2, i.DeaSchedule3, i.DeaSchedule4, i.DeaSchedule5, t.AdminRights, t.TypeId, t.LastUpload, p.LastName, p.FirstName, p.Title, i.EMail,p.DrugId, i.DeaExpiration, i.StateLicenseState,  i.StateLicenseExpiration, t.UserName, i.Suffix, t.Enabled, p.StateId, t.Password, t.PrimaryFlag, t.Confirmed, s.licenseGuid, p.id1, p.drugid, p.automodifiedtimestamp , i.automodifiedtimestamp, t.uRscId FROM admin.erxscripts s, admin.Rsc p LEFT OUTER JOIN admin.ERXUser t ON p.RscId = t.uRscId LEFT OUTER JOIN admin.ErxProvInfo i  ON p.RscId = i.ProviderId WHERE (p.Rsctype = 1 OR p.RscType =2) AND t.uRscId = ? AND s.allscriptsid >0";
        /// <summary>
        /// Same select list as GetStr, filtered on the UserGUID text instead of uRscId.
        /// </summary>
        private const string GetGUIDStr = "SELECT t.UserGUID, i.DeaSchedule2, i.DeaSchedule3, i.DeaSchedule4, i.DeaSchedule5, t.AdminRights, t.TypeId, t.LastUpload, p.LastName, p.FirstName, p.Title, i.EMail,p.DrugId, i.DeaExpiration, i.StateLicenseState,  i.StateLicenseExpiration, t.UserName, i.Suffix, t.Enabled, p.StateId, t.Password, t.PrimaryFlag, t.Confirmed, s.licenseGuid, p.id1, p.drugid, p.automodifiedtimestamp , i.automodifiedtimestamp, t.uRscId FROM admin.erxscripts s, (admin.Rsc p LEFT OUTER JOIN admin.ERXUser t ON p.RscId = t.uRscId)  LEFT OUTER JOIN admin.ErxProvInfo i on p.RscId = i.ProviderId WHERE (p.Rsctype = 1 OR p.RscType =2) AND t.UserGUID = ? AND s.allscriptsid >0";
        /// <summary>
        /// Starts from ERXUser, so every stored user yields a row even when no Rsc or ErxProvInfo
        /// match exists; the name columns then come back null.
        /// </summary>
        private const string GetListStr = "SELECT t.uRscId, t.Enabled, t.UserGUID, t.UserName, t.PrimaryFlag, t.Confirmed, p.FirstName, p.mi, p.LastName, p.Title,  i.Suffix FROM admin.ERXUser t left outer join admin.Rsc p on (p.Rsctype = 1 OR p.RscType =2) AND p.RscId=t.uRscId  LEFT OUTER JOIN admin.erxProvInfo i ON (p.RSCID = i.ProviderId  AND (p.rsctype = 1 OR p.rsctype = 2)) ";
        private const string GetCountStr = "SELECT COUNT(*) FROM admin.ERXUser";

        #endregion
        /// <summary>
        /// Inserts the user when no row has its LocalUserId1 as uRscId, and otherwise updates that
        /// row. Returns true only when exactly one row is written, and returns false without
        /// running anything when the connection is closed.
        /// </summary>
        public bool Save(User user)
        {
            bool retVal = false;

            TraceLog.LogInformation("UserDAL.Save: Begin");

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = CountStr;
                    databaseCmd.Parameters.Add(new OdbcParameter("uRscId", user.LocalUserId1));
                    databaseCmd.CommandType = CommandType.Text;

                    // The unboxing cast requires the driver to return COUNT(*) as a 32-bit int;
                    // any other boxed numeric type throws InvalidCastException.
                    int numUpdates = (int)databaseCmd.ExecuteScalar();

                    // Flags are written as bytes 1 or 0, and GetUserFromReader reads them back
                    // with GetBoolean.
                    byte adminRights = (byte)(user.AdminRights ? 1 : 0);
                    byte isActive = (byte)(user.Enabled ? 1 : 0);
                    byte isPrimary = (byte)(user.Primary ? 1 : 0);
                    byte isConfirmed = (byte)(user.Confirmed ? 1 : 0);

                    // The same command is reused, so the count's parameter must be cleared before
                    // the write's parameters are bound.
                    databaseCmd.Parameters.Clear();

                    // Zero matching rows means a new user. One or more means an update, which
                    // changes every row with that uRscId.
                    if (numUpdates < 1)
                    {
                        databaseCmd.CommandText = InsertStr;
                        databaseCmd.Parameters.Add(new OdbcParameter("uRscId", user.LocalUserId1));
                        databaseCmd.Parameters.Add(new OdbcParameter("UserGUID", user.eRxUserGuid.ToString()));
                        databaseCmd.Parameters.Add(new OdbcParameter("username", user.eRxUserName));
                        databaseCmd.Parameters.Add(new OdbcParameter("AdminRights", adminRights));
                        databaseCmd.Parameters.Add(new OdbcParameter("TypeId", (int)user.ProviderType));
                        databaseCmd.Parameters.Add(new OdbcParameter("Enabled", isActive));
                        // A null password is stored as an empty string.
                        if (user.eRxUserPassword == null)
                        {
                            databaseCmd.Parameters.Add(new OdbcParameter("Password", ""));
                        }
                        else
                        {
                            databaseCmd.Parameters.Add(new OdbcParameter("Password", user.eRxUserPassword));
                        }
                        databaseCmd.Parameters.Add(new OdbcParameter("PrimaryFlag", isPrimary));
                        databaseCmd.Parameters.Add(new OdbcParameter("Confirmed", isConfirmed));

                        TraceLog.LogInformation("UserDAL::Save Insert CommandText = " + databaseCmd.CommandText);
                    }
                    else
                    {
                        databaseCmd.CommandText = UpdateStr;

                        databaseCmd.Parameters.Add(new OdbcParameter("uRscId", user.LocalUserId1));
                        databaseCmd.Parameters.Add(new OdbcParameter("UserGUID", user.eRxUserGuid.ToString()));
                        databaseCmd.Parameters.Add(new OdbcParameter("username", user.eRxUserName));
                        databaseCmd.Parameters.Add(new OdbcParameter("AdminRights", adminRights));
                        databaseCmd.Parameters.Add(new OdbcParameter("TypeId", (int)user.ProviderType));
                        databaseCmd.Parameters.Add(new OdbcParameter("Enabled", isActive));
                        if (user.eRxUserPassword == null)
                        {
                            databaseCmd.Parameters.Add(new OdbcParameter("Password", ""));
                        }
                        else
                        {
                            databaseCmd.Parameters.Add(new OdbcParameter("Password", user.eRxUserPassword));
                        }
                        databaseCmd.Parameters.Add(new OdbcParameter("PrimaryFlag", isPrimary));
                        databaseCmd.Parameters.Add(new OdbcParameter("Confirmed", isConfirmed));

                        // This second binding of the same id fills the WHERE marker, so it must
                        // stay last.
                        databaseCmd.Parameters.Add(new OdbcParameter("uRscId", user.LocalUserId1));
                        TraceLog.LogInformation("UserDAL::Save Update CommandText = " + databaseCmd.CommandText);

                    }
                    numUpdates = databaseCmd.ExecuteNonQuery();

                    // Any row count other than one, including several duplicate rows updated at
                    // once, is reported as false.
                    if (numUpdates == 1)
                    {
                        retVal = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Save: Connection is not open.");
                retVal = false;
            }
            TraceLog.LogInformation("UserDAL.Save: End");
            return retVal;
        }

        /// <summary>
        /// Loads the user whose ERXUser row has uRscId equal to localUserId1, mapping only the
        /// first row. The two ids passed in are then written onto the result, because the mapper
        /// sets provider ids, not these. Returns null when nothing matches or the connection is
        /// closed.
        /// </summary>
        public User Get(string localUserId1, string localUserId2)
        {
            User user = null;

            TraceLog.LogInformation("User.Get Begin");

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = GetStr;
                    databaseCmd.Parameters.Add(new OdbcParameter("uRscId", localUserId1));
                    databaseCmd.CommandType = CommandType.Text;

                    using (OdbcDataReader reader = databaseCmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            user = GetUserFromReader(reader);
                            user.LocalUserId1 = localUserId1;
                            user.LocalUserId2 = localUserId2;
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
        /// Looks the user up by GUID. The parameter is the GUID's default hyphenated text, the same
        /// form Save writes, and its "uRscId" name plays no part because ODBC binds by position.
        /// </summary>
        public User Get(Guid userGuid)
        {
            User user = null;

            TraceLog.LogInformation("User.Get(Guid) Begin");

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = GetGUIDStr;
                    databaseCmd.Parameters.Add(new OdbcParameter("uRscId", userGuid.ToString()));
                    databaseCmd.CommandType = CommandType.Text;

                    using (OdbcDataReader reader = databaseCmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            user = GetUserFromReader(reader);
                            // Replaces the GUID parsed from the row with the one that was asked
                            // for.
                            user.eRxUserGuid = userGuid;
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
        /// Returns one UserListItem per ERXUser row. An empty list means no rows, while null means
        /// the connection was closed, so callers must handle both.
        /// </summary>
        public List<UserListItem> GetList(string localSiteId1, string localSiteId2)
        {
            List<UserListItem> userList = new List<UserListItem>();

            TraceLog.LogInformation("User.GetList Begin");

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = GetListStr;
                    databaseCmd.CommandType = CommandType.Text;

                    using (OdbcDataReader reader = databaseCmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            UserListItem user = GetUserListItemFromReader(reader);
                            userList.Add(user);
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("User.GetList: Connection is not open.");
                return null;
            }

            return userList;
        }

        /// <summary>
        /// Reads GetListStr columns 0, 1 and 4 to 9 and builds FullName from the name parts, each
        /// of which defaults to an empty string when null.
        /// </summary>
        private UserListItem GetUserListItemFromReader(OdbcDataReader reader)
        {
            UserListItem user = new UserListItem();

            // The trimmed uRscId serves as the local id, the display id and the user name alike.
            if (reader.IsDBNull(0) == false)
            {
                user.LocalUserId1 = reader.GetString(0).Trim();
                user.DisplayId = user.LocalUserId1;
                user.LocalUserName = user.LocalUserId1;
            }

            if (reader.IsDBNull(1) == false)
            {
                user.Enabled = reader.GetBoolean(1);
            }

            string DRFirstName = "";
            string DRMiddleName = "";
            string DRLastName = "";
            string DRTitle = "";
            if (reader.IsDBNull(6) == false)
            {
                DRFirstName = reader.GetString(6).Trim();
            }
            if (reader.IsDBNull(7) == false)
            {
                DRMiddleName = reader.GetString(7).Trim();
            }
            if (reader.IsDBNull(8) == false)
            {
                DRLastName = reader.GetString(8).Trim();
            }
            if (reader.IsDBNull(9) == false)
            {
                DRTitle = reader.GetString(9).Trim();
                // Titles longer than ten characters are cut to their first ten.
                if (DRTitle.Length > 10)
                {
                    DRTitle = DRTitle.Substring(0, 10);
                }
            }

            if (reader.IsDBNull(4) == false)
            {
                user.Primary = reader.GetBoolean(4);
            }

            if (reader.IsDBNull(5) == false)
            {
                user.Confirmed = reader.GetBoolean(5);
            }

            // Only four arguments are passed, so FullNameFormat must not refer to {4} here or
            // String.Format throws FormatException. With the current format, an empty middle name
            // yields "Last, First  - Title" with two spaces.
            user.FullName = String.Format(FullNameFormat,
                    DRFirstName, DRMiddleName, DRLastName, DRTitle);

            return user;
        }

        /// <summary>
        /// Maps one GetStr or GetGUIDStr row onto a new User. Null columns leave the User's
        /// defaults, text is trimmed, and dates before 1754 become DateTime.MinValue through
        /// GetMinimizedDate.
        /// </summary>
        private User GetUserFromReader(OdbcDataReader reader)
        {
            User user = new User();

            if (reader.IsDBNull(0) == false)
            {
                String userGuid = reader.GetString(0).Trim();
                // Blank GUID text maps to Guid.Empty. Any other text that is not a valid GUID
                // makes the constructor throw FormatException.
                if (userGuid.Length > 0)
                {
                    user.eRxUserGuid = new Guid(userGuid);
                }
                else
                    user.eRxUserGuid = Guid.Empty;
            }

            if (reader.IsDBNull(1) == false)
            {
                user.DeaSchedule2 = reader.GetBoolean(1);
            }

            if (reader.IsDBNull(2) == false)
            {
                user.DeaSchedule3 = reader.GetBoolean(2);
            }

            if (reader.IsDBNull(3) == false)
            {
                user.DeaSchedule4 = reader.GetBoolean(3);
            }

            if (reader.IsDBNull(4) == false)
            {
                user.DeaSchedule5 = reader.GetBoolean(4);
            }

            if (reader.IsDBNull(5) == false)
            {
                user.AdminRights = reader.GetBoolean(5);
            }

            if (reader.IsDBNull(6) == false)
            {
                // The cast keeps any integer, including values with no named ProviderType member,
                // and Save writes the value back with (int).
                user.ProviderType = (ProviderType)reader.GetInt32(6);
            }

            if (reader.IsDBNull(7) == false)
            {
                user.LastUpload = GetMinimizedDate(reader.GetDateTime(7));
            }

            if (reader.IsDBNull(8) == false)
            {
                user.LastName = reader.GetString(8).Trim();
            }

            if (reader.IsDBNull(9) == false)
            {
                user.FirstName = reader.GetString(9).Trim();
            }

            if (reader.IsDBNull(10) == false)
            {
                user.Title = reader.GetString(10).Trim();
                // As in the list mapper, the title is cut to ten characters.
                if (user.Title.Length > 10)
                {
                    user.Title = user.Title.Substring(0, 10);
                }
            }

            if (reader.IsDBNull(11) == false)
            {
                user.Email = reader.GetString(11).Trim();
            }
            if (reader.IsDBNull(12) == false)
            {
                user.Dea = reader.GetString(12).Trim();
            }

            if (reader.IsDBNull(13) == false)
            {
                user.DeaExpireDate = GetMinimizedDate(reader.GetDateTime(13));
            }

            if (reader.IsDBNull(14) == false)
            {
                user.IssuingState = reader.GetString(14).Trim();
            }

            if (reader.IsDBNull(15) == false)
            {
                user.StateLicenseExpireDate = GetMinimizedDate(reader.GetDateTime(15));
            }

            if (reader.IsDBNull(16) == false)
            {
                user.eRxUserName = reader.GetString(16).Trim();
                // A blank user name becomes null rather than an empty string.
                if (user.eRxUserName.Length == 0)
                {
                    user.eRxUserName = null;
                }
            }

            if (reader.IsDBNull(17) == false)
            {
                user.Suffix = reader.GetString(17).Trim();
            }
            if (reader.IsDBNull(18) == false)
            {
                user.Enabled = reader.GetBoolean(18);
            }
            if (reader.IsDBNull(19) == false)
            {
                user.StateLicenseNumber = reader.GetString(19).Trim();
            }
            if (reader.IsDBNull(20) == false)
            {
                user.eRxUserPassword = reader.GetString(20).Trim();
            }
            if (reader.IsDBNull(21) == false)
            {
                user.Primary = reader.GetBoolean(21);
            }
            if (reader.IsDBNull(22) == false)
            {
                user.Confirmed = reader.GetBoolean(22);
            }
            if (reader.IsDBNull(23) == false)
            {
                // Same rule as the GUID in column 0: blank text gives Guid.Empty, and invalid text
                // throws FormatException.
                String licenseGuid = reader.GetString(23).Trim();

                if (licenseGuid.Length > 0)
                {
                    user.LicenseId = new Guid(licenseGuid);
                }
                else
                    user.LicenseId = Guid.Empty;
            }

            if (reader.IsDBNull(24) == false)
            {
                user.Npi = reader.GetString(24).Trim();
            }

            if (reader.IsDBNull(25) == false)
            {
                user.Dea = reader.GetString(25).Trim();
            }

            if (reader.IsDBNull(26) == false)
            {
                user.LastModified = GetMinimizedDate(reader.GetDateTime(26));
            }

            // LastModified becomes the later of the Rsc and ErxProvInfo timestamps, so a later
            // value in column 27 replaces the one from column 26.
            if (reader.IsDBNull(27) == false)
            {
                DateTime dateModified = GetMinimizedDate(reader.GetDateTime(27));
                if (dateModified > user.LastModified)
                    user.LastModified = dateModified;
            }

            // Both provider ids take the same uRscId value.
            if (reader.IsDBNull(28) == false)
            {
                user.LocalProviderId1 = reader.GetString(28).Trim();
                user.LocalProviderId2 = user.LocalProviderId1;
            }

            // Passes FullNameFormat to the User instead of formatting a name here, unlike
            // GetUserListItemFromReader.
            user.SetFullNameFormat(FullNameFormat);

            return user;
        }

        /// <summary>
        /// GetTotalUserCountBySite: returns the number of users in the
        /// user table.
        /// </summary>
        /// <returns>Note: -1 is returned on error.</returns>
        public int GetTotalUserCountBySite(string localSiteId1, string localSiteId2)
        {
            int numRows = -1;

            TraceLog.LogInformation("User.GetTotalUserCountBySite Begin");

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = GetCountStr;
                    databaseCmd.CommandType = CommandType.Text;

                    // The query has no filter, so this counts every ERXUser row. The unboxing cast
                    // needs the driver to return a 32-bit int.
                    numRows = (int)databaseCmd.ExecuteScalar();
                }
            }
            else
            {
                TraceLog.LogError("User.GetTotalUserCountBySite: Connection is not open.");
            }

            return numRows;
        }

        /// <summary>
        /// Deletes every ERXUser row whose uRscId equals localUserId1 and returns true only when
        /// exactly one row went. Zero rows, several rows or a closed connection give false,
        /// although several rows are still removed in that case.
        /// </summary>
        public bool Delete(string localUserId1, string localUserId2)
        {
            bool retVal = false;

            TraceLog.LogInformation("UserDAL.Delete: Begin");

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = DeleteStr;
                    databaseCmd.Parameters.Add(new OdbcParameter("uRscId", localUserId1));
                    databaseCmd.CommandType = CommandType.Text;
                    TraceLog.LogInformation("UserDAL::Delete Insert CommandText = " + databaseCmd.CommandText);

                    // A failure from ExecuteNonQuery is not caught and reaches the caller.
                    int numUpdates = databaseCmd.ExecuteNonQuery();

                    if (numUpdates == 1)
                    {
                        retVal = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Delete: Connection is not open.");
                retVal = false;
            }
            TraceLog.LogInformation("UserDAL.Delete: End");
            return retVal;
        }

    }
}
