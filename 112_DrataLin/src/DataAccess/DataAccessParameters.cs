/*
 * Holds settings for reaching a database: server kind, directory, name and SQL Server connection
 * details.
 */
namespace DrataLin.DataAccess
{
    internal struct DataAccessParameters
    {
        public DataServer DataServer;
        public string DatabaseDirectory;
        public string DatabaseName;

        // SQL SERVER ONLY
        public MsSqlParameters? MsSqlParameters;
    }

    internal struct MsSqlParameters
    {
        public string ServerInstance;
        public bool UseIntegratedSecurity;

        public string SqlAuthenticationUserId;
        public string SqlAuthenticationPassword;
    }

    internal enum DataServer
    {
        /// <summary>
        /// None is the enum's zero value, so a default struct names no server.
        /// </summary>
        None,
        VistaDb,
        MsSql,
        MySql
    }
}
