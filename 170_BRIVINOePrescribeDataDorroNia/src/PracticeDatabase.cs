using System;
using System.Data;
using System.Data.SqlClient;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    /// <summary>
    /// Class used to connect and disconnect from the practice database.
    /// </summary>
    public class PracticeDatabase
    {
        /// <summary>
        /// Method used to connect to the practice database.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="updateDatabaseVersion">This parameter is not used. This parameter is maintained for backwards compatability.</param>
        /// <returns>A reference to the data access object.  If the connection was not made, the data
        /// access object will be null.</returns>
        public static SqlConnection ConnectToDatabase(string connectionString, bool updateDatabaseVersion)
        {
            SqlConnection deConnection = null;

            try
            {
                // An empty string is logged and gives null; a null string also gives null through
                // the exception handler.
                if (connectionString != "")
                {
                    deConnection = new SqlConnection(connectionString);
                    deConnection.Open();
                }
                else
                {
                    TraceLog.LogError("PracticeDatabase.ConnectToDatabase: Connection string is invalid");
                }
            }
            catch (Exception ex)
            {
                // All open failures are logged and turned into a null return, so callers must
                // check for null rather than catch.
                TraceLog.LogError("Error Connecting to Database", ex);
                deConnection = null;
            }

            return deConnection;
        }
        /// <summary>
        /// Method used to disconnect from the practice database.
        /// </summary>
        /// <param name="deConnection">A reference to the data access object.</param>
        public static void CloseConnection(SqlConnection deConnection)
        {
            // Closing is skipped when the connection is null or already closed, so repeated calls
            // do nothing.
            if (deConnection != null && deConnection.State == ConnectionState.Open)
            {
                deConnection.Close();
            }
        }
    }
}
