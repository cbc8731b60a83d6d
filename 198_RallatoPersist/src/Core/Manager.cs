using System;
using Rallato.Persist.Common;
using Rallato.Persist.Core.Generators;
using Rallato.Persist.Core.Providers;

namespace Rallato.Persist.Core
{
    /// <summary>
    /// Hands out connections to the practice database. The connection string picks the provider:
    /// DSN= or Driver= goes through ODBC, Data Source=/Server= through SQL Server, anything else
    /// through the Veltalin (c-tree) client. SQL Server gets its own command generator; ODBC and
    /// Veltalin both speak c-tree SQL.
    /// </summary>
    public class Manager : IDataManager
    {
        /// <summary>
        /// The ODBC data source that the practice's install registers.
        /// </summary>
        private const string DefaultDsn = "c-treeACE ODBC Driver";

        public Manager() : this("CONNECT", "DSN=" + DefaultDsn)
        {
        }

        /// <summary>
        /// With "CONNECT" as the first argument the second is a whole connection string; otherwise
        /// they are the user name and password for the default data source.
        /// </summary>
        public Manager(string username, string password)
        {
            ConnectionString = username == "CONNECT"
                ? password
                : string.Format("DSN={0};UID={1};PWD={2}", DefaultDsn, username, password);

            string keys = ";" + ConnectionString.Replace(" ", string.Empty).ToUpperInvariant();
            if (keys.Contains(";DSN=") || keys.Contains(";DRIVER="))
            {
                Provider = new OdbcProvider();
                CommandGenerator = new VeltaLinCommandGenerator();
            }
            else if (keys.Contains(";DATASOURCE=") || keys.Contains(";SERVER="))
            {
                Provider = new SqlServerProvider();
                CommandGenerator = new SqlServerCommandGenerator();
            }
            else
            {
                Provider = new VeltaLinProvider();
                CommandGenerator = new VeltaLinCommandGenerator();
            }
        }

        public string ConnectionString { get; private set; }

        public IDataProvider Provider { get; private set; }

        public ICommandGenerator CommandGenerator { get; private set; }

        /// <summary>
        /// The connection is not opened here; its first command opens it.
        /// </summary>
        public Connection CreateConnection()
        {
            return new Connection(this);
        }

        public static Connection GetNewConnection()
        {
            return new Manager().CreateConnection();
        }
    }
}
