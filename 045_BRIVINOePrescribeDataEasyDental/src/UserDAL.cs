/*
 * Stores and reads e-prescribing users for the practice's providers. ErxUserBase_dat holds the
 * e-prescribing fields keyed by uRscId, and reads join it with the provider table RscProv_dat.
 * Save counts the rows for an id and then inserts or updates. Get, by local id or by user Guid,
 * maps one joined row through GetUserFromReader and then adds a license id read from the settings
 * table. GetList and GetUserListItemFromReader build display rows whose names follow
 * FullNameFormat. Each method expects the inherited deConnection to be open and binds ?
 * placeholders by position, and most commands pass through Encrypt right before they run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.EasyDental
{
    /// <summary>
    /// Data access for e-prescribing users, built on the connection, date and Encrypt helpers
    /// inherited from TableDAL; the site id arguments of its methods are ignored.
    /// </summary>
    internal class UserDAL : TableDAL, IUserDAL
    {
        /// <summary>
        /// This composite format puts the last name first: {0} is first name, {1} initial, {2} last
        /// name and {3} title. For example, Ann, B, Cole and DDS give "Cole, Ann B - DDS".
        /// GetUserFromReader hands the format to the User, and GetUserListItemFromReader formats
        /// with it directly.
        /// </summary>
        public string FullNameFormat
        {
            get { return "{2}, {0} {1} - {3}"; }
        }

        public UserDAL()
        {
            // do nothing
        }

        #region MSSQL statements

        /// <summary>
        /// Save runs this first and chooses InsertStr when the count is below 1, otherwise
        /// UpdateStr.
        /// </summary>
        private const string CountStr = "SELECT COUNT(*) FROM ErxUserBase_dat WHERE uRscID = ?";
        /// <summary>
        /// The nine ? placeholders are bound in the order Save adds parameters. {0} is filled
        /// earlier by string.Format with a TimeFormat timestamp, so it is literal text, not a
        /// parameter.
        /// </summary>
        private const string InsertStr = "INSERT INTO ErxUserBase_dat (uRscId, UserGUID, username, AdminRights, TypeId, Enabled, pswd, PrimaryFlag, Confirmed, lastupload) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, {0})";
        /// <summary>
        /// There are ten ? placeholders: the nine SET values, then uRscId again for the WHERE
        /// clause. That is why Save adds the id parameter twice, first and last.
        /// </summary>
        private const string UpdateStr = "UPDATE ERXUserBase_dat set uRscId = ?, UserGUID = ?, username = ?,  AdminRights = ?, TypeId = ?, Enabled = ?, Pswd = ?, PrimaryFlag = ?, Confirmed = ?, lastUpload = {0} where uRscID = ?";
        /// <summary>
        /// {oj ...} is the ODBC outer-join escape. GetUserFromReader reads columns 0 to 23 by this
        /// SELECT order, so adding or moving a column means changing both. Only providers of type 1
        /// or 2 qualify, and the single ? is the uRscId.
        /// </summary>
        private const string GetStr = "SELECT t.UserGUID, p.DeaSchedule2, p.DeaSchedule3, p.DeaSchedule4, p.DeaSchedule5, t.AdminRights, t.TypeId, t.LastUpload, p.Last, p.First, p.Title, p.EMail, p.DrugId, p.DeaExpDate, p.StateLicState,  p.StateLicExpDate, t.UserName, p.Suffix, t.Enabled, p.StateId, t.Pswd, t.PrimaryFlag, t.Confirmed, p.NatInsPlanID FROM {oj RscProv_dat p LEFT OUTER JOIN ERXUserBase_dat t ON p.RscId = t.uRscId } WHERE (p.type = 1 OR p.Type =2) AND t.uRscID = ?";
        /// <summary>
        /// These are the same 24 columns and filter as GetStr, except that the single ? matches
        /// UserGUID instead of uRscId.
        /// </summary>
        private const string GetGUIDStr = "SELECT t.UserGUID, p.DeaSchedule2, p.DeaSchedule3, p.DeaSchedule4, p.DeaSchedule5, t.AdminRights, t.TypeId, t.LastUpload, p.Last, p.First, p.Title, p.EMail, p.DrugId, p.DeaExpDate, p.StateLicState,  p.StateLicExpDate, t.UserName, p.Suffix, t.Enabled, p.StateId, t.Pswd, t.PrimaryFlag, t.Confirmed, p.NatInsPlanID FROM {oj RscProv_dat p LEFT OUTER JOIN ERXUserBase_dat t ON p.RscId = t.uRscId } WHERE (p.type = 1 OR p.Type =2) AND t.UserGUID = ?";
        /// <summary>
        /// GetLicenseFromReader takes only column 0 of the first row this returns.
        /// </summary>
        private const string GetLicenseGUIDStr = "SELECT s.ErxAllscriptsID, s.LicenseID from ERXAllscriptBase_dat s";
        /// <summary>
        /// Column order matches the indexes GetUserListItemFromReader reads. The join lists only
        /// providers that already have an e-prescribing row.
        /// </summary>
        private const string GetListStr = "SELECT t.uRscId, t.Enabled, t.UserGUID, t.UserName, t.PrimaryFlag, t.Confirmed, p.First, p.Initial, p.Last, p.Suffix, p.Title FROM RscProv_dat p, ERXUserBase_dat t WHERE (p.RscId=t.uRscId)";
        /// <summary>
        /// This counts every user row; nothing filters by site.
        /// </summary>
        private const string GetCountStr = "SELECT COUNT(*) FROM ERXUserBase_dat";
        private const string DeleteStr = "DELETE FROM ERXUserBase_dat WHERE uRscId = ?";

        #endregion

        /// <summary>
        /// Saves the specified user to the database.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns><c>true</c> if successful; <c>false</c> otherwise.</returns>
        public bool Save(User user)
        {
            bool success = false;

            TraceLog.LogInformation("UserDAL.Save: Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    // The first step counts the existing rows for LocalUserId1 to choose between
                    // insert and update.
                    cmd.CommandText = CountStr;
                    cmd.Parameters.Add(new OdbcParameter("uRscId", user.LocalUserId1));
                    cmd.CommandType = CommandType.Text;
                    Encrypt(cmd);
                    // The scalar is cast straight to int, so this depends on the driver returning
                    // COUNT(*) as an Int32. A null result is treated as zero rows, which leads to
                    // an insert.
                    object o = cmd.ExecuteScalar();
                    int count = 0;
                    if (o != null)
                    {
                        count = (int)o;
                    }

                    // These booleans are stored as 1 or 0 integers; GetUserFromReader reads any
                    // nonzero value back as true.
                    int iAdminRights = user.AdminRights ? 1 : 0;
                    int iEnabled = user.Enabled ? 1 : 0;
                    int iPrimary = user.Primary ? 1 : 0;
                    int iConfirmed = user.Confirmed ? 1 : 0;
                    // The count parameter must be cleared. ODBC binds by position, so a leftover
                    // first parameter would shift every value below by one.
                    cmd.Parameters.Clear();
                    if (count < 1)
                    {
                        if (user.eRxUserName.Contains("'"))
                            user.eRxUserName.Replace("'", "''");
                        
                        // A new row gets the current local time as lastupload, while an update
                        // writes the user's own LastUpload.
                        cmd.CommandText = string.Format(InsertStr, TimeFormat(DateTime.Now));
                        cmd.Parameters.Add(new OdbcParameter("uRscId", user.LocalUserId1));
                        cmd.Parameters.Add(new OdbcParameter("UserGUID", user.eRxUserGuid.ToString()));
                        cmd.Parameters.Add(new OdbcParameter("username", user.eRxUserName));
                        cmd.Parameters.Add(new OdbcParameter("AdminRights", iAdminRights));
                        cmd.Parameters.Add(new OdbcParameter("TypeId", (int)user.ProviderType));
                        cmd.Parameters.Add(new OdbcParameter("Enabled", iEnabled));
                        // A null password is stored as an empty string, the same way in both
                        // branches.
                        if (user.eRxUserPassword == null)
                            cmd.Parameters.Add(new OdbcParameter("Password", ""));
                        else
                            cmd.Parameters.Add(new OdbcParameter("Password", user.eRxUserPassword));
                        cmd.Parameters.Add(new OdbcParameter("PrimaryFlag", iPrimary));
                        cmd.Parameters.Add(new OdbcParameter("Confirmed", iConfirmed));

                        TraceLog.LogInformation("UserDAL::Save Insert CommandText = " + cmd.CommandText);
                        TraceLog.LogInformation(" uRscId  = " + user.LocalUserId1);
                        TraceLog.LogInformation(" UserGUID  = " + user.eRxUserGuid.ToString());
                        TraceLog.LogInformation(" username  = " + user.eRxUserName);
                        TraceLog.LogInformation(" AdminRights  = " + iAdminRights.ToString());
                        TraceLog.LogInformation(" TypeId  = " + ((int)user.ProviderType).ToString());
                        TraceLog.LogInformation(" Enabled  = " + iEnabled.ToString());
                        // Only whether a password exists is logged; its value is masked as
                        // asterisks.
                        TraceLog.LogInformation(" Password  = " + (string.IsNullOrEmpty(user.eRxUserPassword) ? "" : "********"));
                        TraceLog.LogInformation(" PrimaryFlag  = " + iPrimary.ToString());
                        TraceLog.LogInformation(" Confirmed  = " + iConfirmed.ToString());       
                    }    
                    else
                    {
               
                        cmd.CommandText = string.Format(UpdateStr, TimeFormat(user.LastUpload));
                        // Parameters follow UpdateStr's placeholders: id, Guid, name, rights,
                        // type, enabled, password, primary flag and confirmed, then the id again
                        // for the WHERE clause.
                        cmd.Parameters.Add(new OdbcParameter("uRscId", user.LocalUserId1));
                        // An empty Guid is bound as a null value rather than as the all-zero Guid
                        // string.
                        if (user.eRxUserGuid != Guid.Empty)
                        {
                            cmd.Parameters.Add(new OdbcParameter("UserGUID", user.eRxUserGuid.ToString()));
                        }
                        else
                        {
                            cmd.Parameters.Add(new OdbcParameter("UserGUID", (object)null));
                        }
                        cmd.Parameters.Add(new OdbcParameter("username", user.eRxUserName));
                        cmd.Parameters.Add(new OdbcParameter("AdminRights", iAdminRights));
                        cmd.Parameters.Add(new OdbcParameter("TypeId", (int)user.ProviderType));
                        cmd.Parameters.Add(new OdbcParameter("Enabled", iEnabled));
                        if (user.eRxUserPassword == null)
                            cmd.Parameters.Add(new OdbcParameter("Password", ""));
                        else
                            cmd.Parameters.Add(new OdbcParameter("Password", user.eRxUserPassword));
                        cmd.Parameters.Add(new OdbcParameter("PrimaryFlag", iPrimary));
                        cmd.Parameters.Add(new OdbcParameter("Confirmed", iConfirmed));
                        cmd.Parameters.Add(new OdbcParameter("uRscId", user.LocalUserId1));

                        TraceLog.LogInformation("UserDAL::Save Update CommandText = " + cmd.CommandText);
                        TraceLog.LogInformation(" uRscId  = " + user.LocalUserId1);
                        TraceLog.LogInformation(" UserGUID  = " + user.eRxUserGuid.ToString());
                        TraceLog.LogInformation(" username  = " + user.eRxUserName);
                        TraceLog.LogInformation(" AdminRights  = " + iAdminRights.ToString());
                        TraceLog.LogInformation(" TypeId  = " + ((int)user.ProviderType).ToString());
                        TraceLog.LogInformation(" Enabled  = " + iEnabled.ToString());
                        TraceLog.LogInformation(" Password  = " + (string.IsNullOrEmpty(user.eRxUserPassword) ? "" : "********"));
                        TraceLog.LogInformation(" PrimaryFlag  = " + iPrimary.ToString());
                        TraceLog.LogInformation(" Confirmed  = " + iConfirmed.ToString());
                        TraceLog.LogInformation(" uRscId  = " + user.LocalUserId1);

                    }
                    
                    // Encrypt runs once, on the final insert or update text, after the logging.
                    // The command was already encrypted for the count, but that text has since
                    // been replaced.
                    Encrypt(cmd);
                    // The result is true only when exactly one row was inserted or updated; any
                    // other count leaves it false.
                    if (cmd.ExecuteNonQuery() == 1)
                    {
                        success = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Save: Connection is not open.");
                success = false;
            }
            TraceLog.LogInformation("UserDAL.Save: End");
            return success;
        }


        /// <summary>
        /// Gets the user from the specified site id and localuserid.
        /// </summary>
        /// <param name="localUserId1">The local user id1.</param>
        /// <param name="localUserId2">The local user id2.</param>
        /// <returns>The user if found, null otherwise.</returns>
        public User Get(string localUserId1, string localUserId2)
        {
            User user = null;

            TraceLog.LogInformation("User.Get Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    // The first query fetches the joined provider row for this uRscId; the second
                    // argument is unused.
                    cmd.CommandText = GetStr;
                    cmd.Parameters.Add(new OdbcParameter("uRscId", localUserId1));
                    cmd.CommandType = CommandType.Text;
                    Encrypt(cmd);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            user = GetUserFromReader(reader);
                            // The id is set from the argument because GetStr does not select
                            // uRscId.
                            user.LocalUserId1 = localUserId1;
                        }
                        reader.Close();
                    }
                }
            }

            // The second query reads the license id from the settings table. Only the else branch
            // of this check logs a closed connection and returns null.
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetLicenseGUIDStr;
                    cmd.CommandType = CommandType.Text;
                    Encrypt(cmd);
                    // Any failure while reading or parsing the license, including text that is not
                    // a Guid, is only logged. The user is then returned without a LicenseId from
                    // this query.
                    try
                    {
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                user.LicenseId = GetLicenseFromReader(reader);
                            }
                            reader.Close();
                        }
                    }
                    catch (Exception Ex)
                    {
                        TraceLog.LogInformation(Ex.Message);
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
        /// Looks up a user by e-prescribing Guid instead of by local id, then reads the license id
        /// with the same command. The parameter is named uRscId, but ODBC binds by position, so it
        /// fills the UserGUID placeholder in GetGUIDStr.
        /// </summary>
        public User Get(Guid userGuid)
        {
            User user = null;

            TraceLog.LogInformation("User.Get(Guid) Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetGUIDStr;
                    cmd.Parameters.Add(new OdbcParameter("uRscId", userGuid.ToString()));
                    cmd.CommandType = CommandType.Text;
                    Encrypt(cmd);
                    TraceLog.LogInformation("GetText: " + cmd.CommandText);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            user = GetUserFromReader(reader);
                            // The Guid argument replaces the value GetUserFromReader parsed from
                            // the text column.
                            user.eRxUserGuid = userGuid;
                        }
                        reader.Close();
                    }
                    
                    // The same command object is reused for the license query. Because the text is
                    // replaced, it has to go through Encrypt again before it runs.
                    cmd.CommandText = GetLicenseGUIDStr;
                    Encrypt(cmd);
                    try
                    {
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                user.LicenseId = GetLicenseFromReader(reader);
                            }
                            reader.Close();
                        }
                    }
                    catch (Exception Ex)
                    {
                        TraceLog.LogInformation(Ex.Message);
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
        /// Get a user from the reader.
        /// </summary>
        /// <param name="reader">The open DataReader.</param>
        /// <returns>The user object.</returns>
        private User GetUserFromReader(OdbcDataReader reader)
        {
            // Columns are read by index in the SELECT order of GetStr and GetGUIDStr, and a DBNull
            // column leaves the property at its default. Integer flags map any nonzero value to
            // true; for example, DeaSchedule2 stored as 2 reads as true.
            User user = new User();
            if (!reader.IsDBNull(0))
            {
                string userGuidStr = reader.GetString(0).Trim();
                // Blank Guid text becomes Guid.Empty. Other text must parse as a Guid, or the
                // constructor throws out of the Get call, outside its try block.
                if (userGuidStr.Length > 0)
                {
                    user.eRxUserGuid = new Guid(userGuidStr);
                }
                else
                {
                    user.eRxUserGuid = Guid.Empty;
                }
            }
            if (!reader.IsDBNull(1))
            {
                user.DeaSchedule2 = (reader.GetInt32(1) != 0);
            }
            if (!reader.IsDBNull(2))
            {
                user.DeaSchedule3 = (reader.GetInt32(2) != 0);
            }
            if (!reader.IsDBNull(3))
            {
                user.DeaSchedule4 = (reader.GetInt32(3) != 0);
            }
            if (!reader.IsDBNull(4))
            {
                user.DeaSchedule5 = (reader.GetInt32(4) != 0);
            }
            if (!reader.IsDBNull(5))
            {
                user.AdminRights = (reader.GetInt32(5) != 0);
            }
            if (!reader.IsDBNull(6))
            {
                // The stored integer is cast directly to the ProviderType enum.
                user.ProviderType = (ProviderType)reader.GetInt32(6);
            }
            if (!reader.IsDBNull(7))
            {
                // Dates with a year up to 1753 become DateTime.MinValue, and the DEA and state
                // license expiry dates below are treated the same way.
                user.LastUpload = GetMinimizedDate(reader.GetDateTime(7));
            }
            if (!reader.IsDBNull(8))
            {
                user.LastName = reader.GetString(8).Trim();
            }
            if (!reader.IsDBNull(9))
            {
                user.FirstName = reader.GetString(9).Trim();
            }
            if (!reader.IsDBNull(10))
            {
                user.Title = reader.GetString(10).Trim();
                // Titles are cut to their first 10 characters, the same limit
                // GetUserListItemFromReader applies.
                if (user.Title.Length > 10)
                {
                    user.Title = user.Title.Substring(0, 10);
                }
            }
            if (!reader.IsDBNull(11))
            {
                user.Email = reader.GetString(11).Trim();
            }
            if (!reader.IsDBNull(12))
            {
                user.Dea = reader.GetString(12).Trim();
            }
            if (!reader.IsDBNull(13))
            {
                user.DeaExpireDate = GetMinimizedDate(reader.GetDateTime(13));
            }
            if (!reader.IsDBNull(14))
            {
                user.IssuingState = reader.GetString(14).Trim();
            }
            if (!reader.IsDBNull(15))
            {
                user.StateLicenseExpireDate = GetMinimizedDate(reader.GetDateTime(15));
            }
            if (!reader.IsDBNull(16))
            {
                user.eRxUserName = reader.GetString(16).Trim();
                // A blank username is kept as null rather than as an empty string.
                if (user.eRxUserName.Length == 0)
                {
                    user.eRxUserName = null;
                }
            }
            if (!reader.IsDBNull(17))
            {
                user.Suffix = reader.GetString(17).Trim();
            }
            if (!reader.IsDBNull(18))
            {
                user.Enabled = (reader.GetInt32(18) != 0);
            }
            if (!reader.IsDBNull(19))
            {
                user.StateLicenseNumber = reader.GetString(19).Trim();
            }
            if (!reader.IsDBNull(20))
            {
                user.eRxUserPassword = reader.GetString(20).Trim();
            }
            if (!reader.IsDBNull(21))
            {
                user.Primary = (reader.GetInt32(21) != 0);
            }
            if (!reader.IsDBNull(22))
            {
                user.Confirmed = (reader.GetInt32(22) != 0);
            }
            if (!reader.IsDBNull(23))
            {
                user.Npi = reader.GetString(23).Trim();
            }
            // LastModified is the current UTC time, not a database value, and both site ids are
            // left empty.
            user.LastModified = DateTime.UtcNow;

            user.SetFullNameFormat(this.FullNameFormat);
            user.LocalSiteId1 = "";
            user.LocalSiteId2 = "";

            return user;
        }


        /// <summary>
        /// Gets a list of users associated with the specified site.
        /// </summary>
        /// <param name="localSiteId1">The local site id1.</param>
        /// <param name="localSiteId2">The local site id2.</param>
        /// <returns>A list of UserListItems.</returns>
        public List<UserListItem> GetList(string localSiteId1, string localSiteId2)
        {
            // An empty list means no linked users. Null means the connection was closed.
            List<UserListItem> list = new List<UserListItem>();

            TraceLog.LogInformation("User.GetList Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    // GetListStr contains no format items, so this returns the text unchanged.
                    cmd.CommandText = String.Format(GetListStr, "{", "}");
                    cmd.CommandType = CommandType.Text;
                    Encrypt(cmd);
                    TraceLog.LogInformation("User.GetList Text: " + cmd.CommandText);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            list.Add(GetUserListItemFromReader(reader));
                        }
                        reader.Close();
                    }
                    TraceLog.LogInformation("User.GetList Reader complete");
                }
            }
            else
            {
                TraceLog.LogError("User.GetList: Connection is not open.");
                list = null;
            }

            return list;
        }

        /// <summary>
        /// Gets the license id from the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>The license Guid.</returns>
        private Guid GetLicenseFromReader(OdbcDataReader reader)
        {
            // The result is Guid.Empty when column 0 is DBNull. Text that is not a Guid makes the
            // constructor throw, and both Get methods catch and log that.
            Guid activeLicense = Guid.Empty;

            TraceLog.LogInformation("User.GetLicenseFromReader");
            if (!reader.IsDBNull(0))
            {
                string tempId = reader.GetString(0).Trim();
                activeLicense = new Guid(tempId);                
            }

            return activeLicense;
        }

        /// <summary>
        /// Gets a user list item from the reader.
        /// </summary>
        /// <param name="reader">The open DataReader.</param>
        /// <returns>The user list item.</returns>
        private UserListItem GetUserListItemFromReader(OdbcDataReader reader)
        {
            TraceLog.LogInformation("User.GetUserListItemFromReader ");
            UserListItem item = new UserListItem();
            // The uRscId also serves as the display id and the local user name.
            if (!reader.IsDBNull(0))
            {
                item.LocalUserId1 = reader.GetString(0).Trim();
                item.DisplayId = item.LocalUserId1;
                item.LocalUserName = item.LocalUserId1;
            }
            if (!reader.IsDBNull(1))
            {
                // For Enabled, Primary and Confirmed, only values above zero count as true, so
                // negative values read as false.
                int iEnabled = reader.GetInt32(1);
                item.Enabled = (iEnabled > 0);
            }
            if (!reader.IsDBNull(4))
            {
                int iPrimary = reader.GetInt32(4);
                item.Primary = (iPrimary > 0);
            }
            if (!reader.IsDBNull(5))
            {
                int iConfirmed = reader.GetInt32(5);
                item.Confirmed = (iConfirmed > 0);
            }

            // Name parts default to empty strings so the format below never receives null; missing
            // parts leave only the separators in place.
            string first = "";
            string initial = "";
            string last = "";
            string suffix = "";
            string title = "";
            if (!reader.IsDBNull(6))
            {
                first = reader.GetString(6).Trim();
            }
            if (!reader.IsDBNull(7))
            {
                initial = reader.GetString(7).Trim();
            }
            if (!reader.IsDBNull(8))
            {
                last = reader.GetString(8).Trim();
            }
            if (!reader.IsDBNull(9))
            {
                suffix = reader.GetString(9).Trim();
            }
            if (!reader.IsDBNull(10))
            {
                title = reader.GetString(10).Trim();
                // Titles longer than 10 characters are cut, so "Orthodontist" becomes
                // "Orthodonti".
                if (title.Length > 10)
                {
                    title = title.Substring(0, 10);
                }
            }
            item.FullName = String.Format(this.FullNameFormat, first, initial, last, title);
            return item;
        }

        /// <summary>
        /// Gets the total user count by site.
        /// </summary>
        /// <param name="localSiteId1">The local site id1.</param>
        /// <param name="localSiteId2">The local site id2.</param>
        /// <returns>The total number of users for the specified site.</returns>
        public int GetTotalUserCountBySite(string localSiteId1, string localSiteId2)
        {
            // -1 signals a closed connection, 0 a null scalar, and any other value is the total
            // row count cast to int.
            int count = -1;

            TraceLog.LogInformation("User.GetTotalUserCountBySite Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetCountStr;
                    cmd.CommandType = CommandType.Text;
                    Encrypt(cmd);
                    object o = cmd.ExecuteScalar();
                    if (o != null)
                    {
                        count = (int)o;
                    }
                    else
                    {
                        count = 0;
                    }
                }
            }
            else
            {
                TraceLog.LogError("User.GetTotalUserCountBySite: Connection is not open.");
            }

            return count;
        }

        /// <summary>
        /// Delete the specified user from the database.
        /// </summary>
        /// <param name="localUserId1">The local user id1.</param>
        /// <param name="localUserId2">The local user id2.</param>
        /// <returns><c>true</c> if successful; <c>false</c> otherwise.</returns>
        public bool Delete(string localUserId1, string localUserId2)
        {
            bool success = false;

            TraceLog.LogInformation("UserDAL.Delete: Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    // This removes the row whose uRscId matches LocalUserId1; the second id is
                    // unused.
                    cmd.CommandText = DeleteStr;
                    cmd.Parameters.Add(new OdbcParameter("uRscId", localUserId1));
                    cmd.CommandType = CommandType.Text;

                    TraceLog.LogInformation("UserDAL::Delete CommandText = " + cmd.CommandText);

                    // The result is true only when exactly one row was deleted. An id with no row
                    // gives false.
                    if (cmd.ExecuteNonQuery() == 1)
                    {
                        success = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Delete: Connection is not open.");
                success = false;
            }
            TraceLog.LogInformation("UserDAL.Delete: End");
            return success;
        }

    }
}
