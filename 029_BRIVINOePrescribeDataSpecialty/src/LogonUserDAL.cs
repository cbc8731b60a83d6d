/*
 * Loads logon user records from two stored procedures on the connection inherited from TableDAL.
 * GetList maps every row of the list procedure, and Get maps the first row for one id. Both return
 * null only when the connection is not open.
 */
using BRIVINO.ePrescribe.Common;
using System;
using System.Collections.Generic;
using System.Data;
using iAnywhere.Data.SQLAnywhere;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;


namespace BRIVINO.ePrescribe.Data.Specialty
{
    public class LogonUserDAL : TableDAL, ILogonUserDAL
    {
        private const string GetLogonUserListProcedureName = "dba.sp_erx_get_logon_user_list";
        private const string GetLogonUserProcedureName = "dba.sp_erx_get_logon_user";
        //-------------------------------------------------------------
        public List<LogonUser> GetList()
        {
            List<LogonUser> logonUsers = new List<LogonUser>();

            TraceLog.LogInformation("LogonUserDAL.GetList Begin");

            // A closed connection returns null rather than an empty list, so callers must test for
            // null separately from an empty result.
            if (dvConnection.State == ConnectionState.Open)
            {
                using (SACommand selectCommand = dvConnection.CreateCommand())
                {
                    selectCommand.CommandText = GetLogonUserListProcedureName;
                    selectCommand.CommandType = CommandType.StoredProcedure;

                    using (SADataReader reader = selectCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LogonUser logonUser = new LogonUser();

                            // Columns are read by position: id, user name, first name, last name,
                            // level and enabled flag. A NULL column leaves that property at its
                            // LogonUser default.
                            if (!reader.IsDBNull(0))
                                logonUser.LogonUserId = reader.GetString(0);
                            if (!reader.IsDBNull(1))
                                logonUser.UserName = reader.GetString(1);
                            if (!reader.IsDBNull(2))
                                logonUser.FirstName = reader.GetString(2);
                            if (!reader.IsDBNull(3))
                                logonUser.LastName = reader.GetString(3);
                            if (!reader.IsDBNull(4))
                                logonUser.Level = reader.GetInt32(4);
                            if (!reader.IsDBNull(5))
                                logonUser.Enabled = reader.GetBoolean(5);

                            logonUsers.Add(logonUser);
                        }

                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("LogonUserDAL.GetList: Connection is not open.");
                logonUsers = null;
            }

            return logonUsers;
        }
        //-------------------------------------------------------------
        public LogonUser Get(String id)
        {
            // When no row matches, this empty LogonUser is returned without a LogonUserId; null is
            // returned only for a closed connection.
            LogonUser logonUser = new LogonUser();

            TraceLog.LogInformation("LogonUser.Get Begin");

            if (dvConnection.State == ConnectionState.Open)
            {
                using (SACommand selectCommand = dvConnection.CreateCommand())
                {
                    selectCommand.CommandText = GetLogonUserProcedureName;
                    selectCommand.CommandType = CommandType.StoredProcedure;

                    // The id is the procedure's only argument. It is bound as VarChar through the
                    // inherited CreateParameter.
                    selectCommand.Parameters.Add(CreateParameter(selectCommand, SADbType.VarChar, id));

                    using (SADataReader reader = selectCommand.ExecuteReader())
                    {
                        // Only the first row is mapped; any further rows are ignored.
                        if (reader.Read())
                        {
                            logonUser = new LogonUser();

                            // This procedure's columns start at the user name and hold no id or
                            // enabled flag, so the positions are shifted by one compared with
                            // GetList.
                            if (!reader.IsDBNull(0))
                                logonUser.UserName = reader.GetString(0);
                            if (!reader.IsDBNull(1))
                                logonUser.FirstName = reader.GetString(1);
                            if (!reader.IsDBNull(2))
                                logonUser.LastName = reader.GetString(2);
                            if (!reader.IsDBNull(3))
                                logonUser.Level = reader.GetInt32(3);

                            // The result set does not return the id, so it is copied from the
                            // argument.
                            logonUser.LogonUserId = id;
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("LogonUser.Get: Connection is not open.");
                logonUser = null;
            }

            return logonUser;
        }
        //-------------------------------------------------------------
    }
}
