/*
 * Chooses between a VistaDB database file and a Microsoft SQL Server database from one static set
 * of parameters, and builds connection strings, connections, commands, adapters, command builders
 * and parameters for whichever was chosen. One of the three Initialize overloads must run first,
 * because most methods read the static DataAccessParameters and throw
 * StringDataAccessNotInitialized when DataServer is neither value. The validity checks run in a
 * fixed order: directory, then connection, then schema version. CreateDatabase refuses to run when
 * all three pass; otherwise it creates the System, Patients, Exams and ClioImages tables, their
 * foreign keys and their indexes through one shared command. UpdgradeDatabase opens its own
 * connection and walks a chain of schema steps from the stored version up to 1.3. If no step
 * throws, it then records 1.3 through SystemTable.
 */
namespace DrataLin.DataAccess
{
    //// <summary>
    //// Offers data access services such as initializing and creating databases; connecting to databases and executing commands.
    //// All other data access classes should interface with this one instead of accessing the database directly.
    //// </summary>
    internal static class DataAccessLayer
    {
        //// <summary>
        //// The supported schema major version.
        //// </summary>
        public const int SchemaMajorVersion = 1;

        //// <summary>
        //// The supported schema minor version.
        //// </summary>
        public const int SchemaMinorVersion = 3;
        //// <summary>
        //// Identifies the data server and server instance and database.
        //// </summary>
        public static DataAccessParameters DataAccessParameters { get; private set; }

        //// <summary>
        //// Gets the file path to the Guid file.
        //// </summary>
        //// <returns>The file path to the Guid file.</returns>
        public static string GuidFilePath
        {
            // The file name is fixed and only the directory varies, so the path follows whatever
            // directory the last Initialize call stored. For a SQL Server setup the file still
            // sits in the configured DatabaseDirectory.
            get
            {
                return System.IO.Path.Combine(DataAccessParameters.DatabaseDirectory, "DatabaseIdentifier.txt");
            }
        }

        //// <summary>
        //// Gets the connection string.
        //// </summary>
        //// <returns>The connection string.</returns> 
        internal static string ConnectionString
        {
            // The string is rebuilt on every read from the current DataAccessParameters. A later
            // Initialize call therefore changes the result, and there is no cache to reset.
            get
            {
                return GetConnectionString(DataAccessParameters);
            }
        }

        //// <summary>
        //// Gets the connection string from the data access parameters.
        //// </summary>
        //// <returns>The connection string.</returns> 
        public static string GetConnectionString(DataAccessParameters dataAccessParameters)
        {
            // Only the DataServer value picks the format. The pool sizes 3 and 6 appear as
            // separate literals in each of the three format strings below, so a change to pooling
            // has to be made in every one of them.
            switch (dataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    // The VistaDB data source is the full file path, the directory combined with
                    // the name. Initialize has already appended .vdb4 when it was missing.
                    // NonExclusiveReadWrite lets several pooled connections use the file at once,
                    // unlike the ExclusiveReadWrite mode that UpdgradeDatabase opens.
                    return string.Format(
                        "Data Source='{0}';" +
                        "Open Mode=NonExclusiveReadWrite;" +
                        "Pooling=True;" +
                        "Min Pool Size=3;" +
                        "Max Pool Size=6",
                        System.IO.Path.Combine(
                            dataAccessParameters.DatabaseDirectory,
                            dataAccessParameters.DatabaseName));

                case DataServer.MsSql:
                    // Reading .Value on an empty nullable would throw InvalidOperationException.
                    // Checking HasValue first gives a specific message instead; the VistaDB
                    // Initialize overload is the one that stores null here.
                    if (!dataAccessParameters.MsSqlParameters.HasValue)
                    {
                        throw new System.Exception("Attempted to retrieve connection string while MsSqlParameters are null.");
                    }

                    var mssqlParameters = dataAccessParameters.MsSqlParameters.Value;
                    // UseIntegratedSecurity picks the branch. When it is false, the user ID and
                    // password from MsSqlParameters go into the string. When it is true, the
                    // Windows identity of the process is used and the stored credentials are not
                    // read.
                    if (!mssqlParameters.UseIntegratedSecurity)
                    {
                        // Initial Catalog names the database, so connections open directly inside
                        // it. The provider reads the Connection Timeout of 15 as seconds.
                        return string.Format(
                            "Data Source='{0}';" +
                            "Initial Catalog='{1}';" +
                            "User ID='{2}';" +
                            "Password='{3}';" +
                            "Pooling=True;" +
                            "Min Pool Size=3;" +
                            "Max Pool Size=6;" +
                            "Connection Timeout=15",
                            mssqlParameters.ServerInstance,
                            dataAccessParameters.DatabaseName,
                            mssqlParameters.SqlAuthenticationUserId,
                            mssqlParameters.SqlAuthenticationPassword);
                    }
                    else
                    {
                        // This has the same layout as the branch above without the credentials.
                        // The pool and timeout values must be kept in step between the two.
                        return string.Format(
                            "Data Source='{0}';" +
                            "Initial Catalog='{1}';" +
                            "Integrated Security=True;" +
                            "Pooling=True;" +
                            "Min Pool Size=3;" +
                            "Max Pool Size=6;" +
                            "Connection Timeout=15",
                            mssqlParameters.ServerInstance,
                            dataAccessParameters.DatabaseName);
                    }

                // Reached for any DataServer value other than VistaDb or MsSql.
                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }
        }

        //// <summary>
        //// Initializes the data access layer for use with VistaDB.
        //// </summary>
        //// <param name="databaseDirectory">The directory containing the database.</param>
        //// <param name="databaseName">The name of the database.</param>
        public static void Initialize(string databaseDirectory, string databaseName)
        {
            // Contains, not EndsWith, decides. "Clinic" becomes "Clinic.vdb4", while "Clinic.vdb4"
            // and even "Clinic.vdb4.old" are kept as given. A null name throws
            // NullReferenceException here, before any state changes.
            if (!databaseName.Contains(".vdb4"))
            {
                databaseName += ".vdb4";
            }

            // Assigns a whole new parameter set, so every earlier setting is replaced, including
            // any SQL Server credentials. MsSqlParameters stays null because the VistaDB paths
            // never read it.
            DataAccessParameters = new DataAccessParameters
            {
                DataServer = DataServer.VistaDb,
                DatabaseDirectory = databaseDirectory,
                DatabaseName = databaseName,
                MsSqlParameters = null
            };
        }

        //// <summary>
        //// Initializes the data access layer for use with a Microsoft SQL server instance using integrated security.
        //// </summary>
        //// <param name="databaseDirectory">The directory containing the SQL database.</param>
        //// <param name="databaseName">The name of the database file.</param>
        //// <param name="sqlServerInstance">The SQL server instance on the machine where the database is installed.</param>
        public static void Initialize(string databaseDirectory, string databaseName, string sqlServerInstance)
        {
            // Integrated security is chosen, so the user ID and password are stored as empty
            // strings and the connection string builders skip them. The .vdb4 extension is not
            // added for SQL Server. DatabaseName serves as the catalog name and, on creation, as
            // the stem of the .mdf and .ldf file names.
            DataAccessParameters = new DataAccessParameters
            {
                DataServer = DataServer.MsSql,
                DatabaseDirectory = databaseDirectory,
                DatabaseName = databaseName,
                MsSqlParameters = new MsSqlParameters
                {
                    ServerInstance = sqlServerInstance,
                    UseIntegratedSecurity = true,
                    SqlAuthenticationUserId = string.Empty,
                    SqlAuthenticationPassword = string.Empty
                }
            };
        }

        //// <summary>
        //// Initializes the data access layer for use with Microsoft SQL server database installed on the machine.
        //// </summary>
        //// <param name="databaseDirectory">The directory containing the SQL database.</param>
        //// <param name="databaseName">The name of the SQL database.</param>
        //// <param name="sqlServerInstance">The SQL server instance on the machine where the database is installed.</param>
        //// <param name="userId">The SQL authentication user ID.</param>
        //// <param name="password">The SQL authentication password.</param>
        public static void Initialize(string databaseDirectory, string databaseName, string sqlServerInstance, string userId, string password)
        {
            // Stores SQL authentication credentials. They are copied into every connection string
            // built for this server, including the strings without a catalog that CreateDatabase
            // and DeleteDatabase build.
            DataAccessParameters = new DataAccessParameters
            {
                DataServer = DataServer.MsSql,
                DatabaseDirectory = databaseDirectory,
                DatabaseName = databaseName,
                MsSqlParameters = new MsSqlParameters
                {
                    ServerInstance = sqlServerInstance,
                    UseIntegratedSecurity = false,
                    SqlAuthenticationUserId = userId,
                    SqlAuthenticationPassword = password
                }
            };
        }

        //// <summary>
        //// Returns whether the database directory is valid.
        //// </summary>
        //// <returns>Whether the database directory is valid.</returns>
        public static bool IsDatabaseDirectoryValid()
        {
            // Directory.Exists returns false rather than throwing for a missing path, an empty or
            // invalid path, or one the process cannot reach. Each of those cases reports invalid.
            if (!System.IO.Directory.Exists(DataAccessParameters.DatabaseDirectory))
            {
                return false;
            }

            try
            {
                // Called only as a probe; its result is discarded. Reading the directory's access
                // control list throws UnauthorizedAccessException when the process lacks
                // permission. Other exception types are not caught and reach the caller.
                System.IO.Directory.GetAccessControl(DataAccessParameters.DatabaseDirectory);
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }

            return true;
        }

        //// <summary>
        //// Returns whether the database connection string is valid.
        //// </summary>
        //// <returns>Whether the database connection string is valid.</returns>
        public static bool IsConnectionStringValid()
        {
            var isValid = false;
            // The connection is built outside the try block. A failure while building it, such as
            // the not-initialized exception for an unknown DataServer, therefore propagates
            // instead of returning false.
            System.Data.Common.DbConnection connection = DataAccessLayer.GetDbConnection(DataAccessParameters);
            try
            {
                // A successful open is the only test; no query runs. Any exception from Open,
                // whether a wrong server name, bad credentials, a missing file or a timeout, is
                // swallowed below and leaves isValid false.
                connection.Open();

                isValid = true;
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Close and Dispose run on both outcomes, so the test never leaves a connection
                // open. Both connection string formats turn pooling on, so the closed connection
                // goes back to the pool.
                connection.Close();
                connection.Dispose();
            }

            return isValid;
        }

        //// <summary>
        //// Returns whether the database schema is current.
        //// </summary>
        //// <returns>Whether the database schema is current.</returns>
        public static bool IsDatabaseSchemaCurrent()
        {
            // Both parts must match the constants exactly. A database newer than the code, for
            // example 1.4 or 2.0, counts as not current just as an older one does.
            return SystemTable.SchemaMajorVersion == DataAccessLayer.SchemaMajorVersion && SystemTable.SchemaMinorVersion == DataAccessLayer.SchemaMinorVersion;
        }

        //// <summary>
        //// Returns whether the database schema is upgradeable.
        //// </summary>
        //// <returns>Whether the database schema is upgradeable.</returns>
        public static bool IsDatabaseSchemaUpgradeable()
        {
            // This line uses the literals 1 and 3 instead of the constants, so raising
            // SchemaMinorVersion also needs this line changed. Traced: 0.x with any minor gives
            // true, and 1.0 through 1.2 give true. 1.3 gives false, as does any 1.x above 3 and
            // any major above 1.
            return SystemTable.SchemaMajorVersion < 1 || (
                SystemTable.SchemaMajorVersion == 1 && SystemTable.SchemaMinorVersion < 3);
        }

        //// <summary>
        //// Returns whether the database directory is valid, the connection string is valid and the schema is current.
        //// </summary>
        //// <returns>Whether the database is valid.</returns>
        public static bool IsDatabaseValid()
        {
            // && short-circuits from left to right. The connection opens only when the directory
            // passes, and the schema version is read only after a connection opened successfully.
            return IsDatabaseDirectoryValid() && IsConnectionStringValid() && IsDatabaseSchemaCurrent();
        }

        //// <summary>
        //// Creates a new database.
        //// </summary>
        public static void CreateDatabase()
        {
            // Creation refuses to run over a database that passes all three checks. A database
            // that exists but holds an older schema version, or sits in an unreachable directory,
            // counts as invalid and gets past this guard.
            if (IsDatabaseValid())
            {
                throw new System.Exception(Properties.Resources.StringDatabaseAlreadyExists);
            }

            switch (DataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    // For VistaDB the directory must already exist. The file itself is created by
                    // the CREATE DATABASE statement below.
                    if (!System.IO.Directory.Exists(
                        DataAccessParameters.DatabaseDirectory))
                    {
                        throw new System.Exception(Properties.Resources.StringInvalidVistaDBDirectory);
                    }

                    // The connection gets no connection string. The command runs CREATE DATABASE
                    // through it, and the same command object is then reused for every table, key
                    // and index statement.
                    using (var connection = new VistaDB.Provider.VistaDBConnection())
                    {
                        using (var command = new VistaDB.Provider.VistaDBCommand())
                        {
                            command.Connection = connection;
                            // The file path is quoted with single quotes. The page size, LCID and
                            // case options are fixed literal values handed to VistaDB.
                            command.CommandText =
                                string.Format(
                                    "CREATE DATABASE '{0}', PAGE SIZE 4, LCID 1033, CASE SENSITIVE FALSE;",
                                    System.IO.Path.Combine(DataAccessParameters.DatabaseDirectory, DataAccessParameters.DatabaseName));
                            command.ExecuteNonQuery();

                            // Order matters. Patients must exist before Exams and ClioImages
                            // reference it, and all three tables must exist before
                            // CreateForeignKeys adds constraints between them. CreateIndexes runs
                            // last. CreateSystemTable also inserts the single row that holds
                            // schema version 1.3.
                            CreateSystemTable(command);
                            CreatePatientsTable(command);
                            CreateExamsTable(command);
                            CreateImagesTable(command);
                            CreateForeignKeys(command);
                            CreateIndexes(command);
                        }
                    }

                    break;

                case DataServer.MsSql:
                    if (!DataAccessParameters.MsSqlParameters.HasValue)
                    {
                        throw new System.Exception("Attempting to create database on MS SQL server while MsSqlParameters are null.");
                    }

                    var mssqlParameters = DataAccessParameters.MsSqlParameters.Value;
                    // This first connection names no Initial Catalog, since the target database
                    // does not exist yet. It turns pooling off, so disposing it closes the server
                    // connection instead of keeping it in a pool.
                    using (var connection = new System.Data.SqlClient.SqlConnection(mssqlParameters.UseIntegratedSecurity ?
                        string.Format(
                        "Data Source='{0}';" +
                        "Integrated Security=True;" +
                        "Pooling=False;" +
                        "Connection Timeout=15",
                        mssqlParameters.ServerInstance) :
                        string.Format(
                        "Data Source='{0}';" +
                        "User ID='{1}';" +
                        "Password='{2}';" +
                        "Pooling=False;" +
                        "Connection Timeout=15",
                        mssqlParameters.ServerInstance, mssqlParameters.SqlAuthenticationUserId, mssqlParameters.SqlAuthenticationPassword)))
                    {
                        connection.Open();
                        using (var command = new System.Data.SqlClient.SqlCommand())
                        {
                            var databaseName = DataAccessParameters.DatabaseName;
                            var databasePath = System.IO.Path.Combine(DataAccessParameters.DatabaseDirectory, databaseName);
                            command.Connection = connection;
                            // Each value is escaped for where it lands: ] is doubled inside the [
                            // ] identifier, and ' is doubled inside the quoted logical names and
                            // file paths. For a name Lab'1 the statement reads CREATE DATABASE
                            // [Lab'1], with logical names 'Lab''1_Primary' and 'Lab''1_Log'. The
                            // server process writes the files to DatabaseDirectory combined with
                            // the name plus .mdf and .ldf.
                            command.CommandText = string.Format(
                                "CREATE DATABASE [{0}] " +
                                "ON PRIMARY ( NAME='{1}_Primary', FILENAME='{2}.mdf' ) " +
                                "LOG ON ( NAME='{1}_Log', FILENAME='{2}.ldf' )",
                                databaseName.Replace("]", "]]"),
                                databaseName.Replace("'", "''"),
                                databasePath.Replace("'", "''"));
                            command.ExecuteNonQuery();
                        }
                    }

                    // Shows a modal Windows Forms message box between creating the database and
                    // filling it. The method goes on to create the tables only after the user
                    // dismisses it.
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.StringCheckSQLLogins, Properties.Resources.StringWarning);

                    // A second connection, this time through ConnectionString. It carries Initial
                    // Catalog, so the tables below are created inside the new database rather than
                    // in the login's default one.
                    using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionString))
                    {
                        connection.Open();
                        using (var command = new System.Data.SqlClient.SqlCommand())
                        {
                            command.Connection = connection;

                            // This is the same creation sequence as the VistaDB branch, run on a
                            // SqlCommand. On this server, CreateIndexes adds three extra indexes
                            // on the foreign key columns.
                            CreateSystemTable(command);
                            CreatePatientsTable(command);
                            CreateExamsTable(command);
                            CreateImagesTable(command);
                            CreateForeignKeys(command);
                            CreateIndexes(command);
                        }
                    }

                    break;

                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }
        }

        //// <summary>
        //// Deletes the database.
        //// </summary>
        public static void DeleteDatabase()
        {
            switch (DataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    // Clears pooled VistaDB connections first. The normal connection string turns
                    // pooling on, so idle pooled connections could still hold the file when it is
                    // deleted.
                    VistaDB.Provider.VistaDBConnection.ClearAllPools();
                    // File.Delete does not throw when the file is already absent, so deleting
                    // twice causes no error.
                    System.IO.File.Delete(
                        System.IO.Path.Combine(DataAccessParameters.DatabaseDirectory, DataAccessParameters.DatabaseName));
                    break;

                case DataServer.MsSql:
                    if (!DataAccessParameters.MsSqlParameters.HasValue)
                    {
                        throw new System.Exception("Attempting to delete database on MS SQL server while MsSqlParameters are null.");
                    }

                    var mssqlParameters = DataAccessParameters.MsSqlParameters.Value;

                    // Clears every SqlClient pool in the process so that idle pooled connections
                    // into the target database close. The server refuses DROP DATABASE while
                    // connections are using it.
                    System.Data.SqlClient.SqlConnection.ClearAllPools();
                    // Connects at server level with pooling off and no Initial Catalog, the same
                    // form CreateDatabase uses for its first connection.
                    using (var connection = new System.Data.SqlClient.SqlConnection(mssqlParameters.UseIntegratedSecurity ?
                        string.Format(
                        "Data Source='{0}';" +
                        "Integrated Security=True;" +
                        "Pooling=False;" +
                        "Connection Timeout=15",
                        mssqlParameters.ServerInstance) :
                        string.Format(
                        "Data Source='{0}';" +
                        "User ID='{1}';" +
                        "Password='{2}';" +
                        "Pooling=False;" +
                        "Connection Timeout=15",
                        mssqlParameters.ServerInstance, mssqlParameters.SqlAuthenticationUserId, mssqlParameters.SqlAuthenticationPassword)))
                    {
                        connection.Open();
                        using (var command = new System.Data.SqlClient.SqlCommand())
                        {
                            command.Connection = connection;
                            // Only ] needs escaping inside the bracketed identifier, so a name a]b
                            // becomes DROP DATABASE [a]]b]. Dropping the database also removes its
                            // .mdf and .ldf files on the server.
                            command.CommandText = string.Format(
                                "DROP DATABASE [{0}]", DataAccessParameters.DatabaseName.Replace("]", "]]"));
                            command.ExecuteNonQuery();
                        }
                    }

                    break;

                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }
        }

        //// <summary>
        //// Packs the database so that it is as small in size as possible.
        //// </summary>
        public static void PackDatabase()
        {
            switch (DataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    // Pools are cleared first so that no pooled connection holds the file while
                    // PackDatabase rewrites it.
                    VistaDB.Provider.VistaDBConnection.ClearAllPools();
                    VistaDB.Provider.VistaDBConnection.PackDatabase(
                       System.IO.Path.Combine(DataAccessParameters.DatabaseDirectory, DataAccessParameters.DatabaseName));

                    // A fresh pooled connection opens after packing to stamp LastPackDate.
                    // GETUTCDATE stores the time in UTC. The UPDATE has no WHERE clause, so it
                    // sets the single row that CreateSystemTable inserts.
                    using (var connection = new VistaDB.Provider.VistaDBConnection(ConnectionString))
                    {
                        connection.Open();

                        using (var command = new VistaDB.Provider.VistaDBCommand(
                            "UPDATE System SET LastPackDate = GETUTCDATE()", connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }

                    break;

                case DataServer.MsSql:
                    // SQL Server databases are not packed here. Callers get StringCannotPackSQL
                    // rather than a silent no-op.
                    throw new System.Exception(Properties.Resources.StringCannotPackSQL);

                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }
        }

        //// <summary>
        //// Applies fixes to identity seed values.
        //// </summary>
        public static void FixSeeds()
        {
            // Each call opens and closes its own connection. An exception on one table stops the
            // calls after it, but earlier reseeds stay in place.
            FixSeed("ClioImages", "ClioImageId");
            FixSeed("Exams", "ExamId");
            FixSeed("Patients", "PatientId");
        }

        //// <summary>
        //// Upgrades the database to current schema.
        //// </summary>
        public static void UpdgradeDatabase()
        {
            // The stored version is read once, before this method opens its own connection, and
            // the pair decides which steps run below.
            var majorVersion = SystemTable.SchemaMajorVersion;
            var minorVersion = SystemTable.SchemaMinorVersion;

            // Declared outside the try so the finally block can dispose whichever object was
            // created, even when the provider switch throws before either exists.
            System.Data.Common.DbConnection connection = null;
            System.Data.Common.DbCommand command = null;

            try
            {
                switch (DataAccessParameters.DataServer)
                {
                    case DataServer.VistaDb:
                        // VistaDB pools are cleared because this connection asks for
                        // ExclusiveReadWrite. Pooled connections opened in the normal
                        // NonExclusiveReadWrite mode would otherwise still hold the file.
                        VistaDB.Provider.VistaDBConnection.ClearAllPools();
                        // This string sets no pooling option and opens the file exclusively, so no
                        // other connection can use it while the schema steps run.
                        connection = new VistaDB.Provider.VistaDBConnection(
                            string.Format(
                            "Data Source='{0}';" +
                            "Open Mode=ExclusiveReadWrite",
                            System.IO.Path.Combine(
                            DataAccessParameters.DatabaseDirectory,
                            DataAccessParameters.DatabaseName)));

                        command = new VistaDB.Provider.VistaDBCommand();
                        break;

                    case DataServer.MsSql:
                        if (!DataAccessParameters.MsSqlParameters.HasValue)
                        {
                            throw new System.Exception("Attempting to upgrade database on MS SQL server while MsSqlParameters are null.");
                        }

                        var mssqlParameters = DataAccessParameters.MsSqlParameters.Value;

                        System.Data.SqlClient.SqlConnection.ClearAllPools();
                        // Unlike CreateDatabase and DeleteDatabase, this connection names Initial
                        // Catalog, because the steps alter tables inside the existing database.
                        // Pooling is off, so disposing it closes the connection for real.
                        connection = new System.Data.SqlClient.SqlConnection(mssqlParameters.UseIntegratedSecurity ?
                            string.Format(
                            "Data Source='{0}';" +
                            "Initial Catalog='{1}';" +
                            "Integrated Security=True;" +
                            "Pooling=False;" +
                            "Connection Timeout=15",
                            mssqlParameters.ServerInstance, DataAccessParameters.DatabaseName) :
                            string.Format(
                            "Data Source='{0}';" +
                            "Initial Catalog='{1}';" +
                            "User ID='{2}';" +
                            "Password='{3}';" +
                            "Pooling=False;" +
                            "Connection Timeout=15",
                            mssqlParameters.ServerInstance, DataAccessParameters.DatabaseName, mssqlParameters.SqlAuthenticationUserId, mssqlParameters.SqlAuthenticationPassword));
                        command = new System.Data.SqlClient.SqlCommand();
                        break;

                    default:
                        throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
                }

                // Opened once. Every step below shares this connection and the one command, and
                // each step overwrites CommandText before it executes. No transaction is begun, so
                // statements that ran before a failing one stay applied.
                connection.Open();

                command.Connection = connection;

                // A major version other than 0 or 1 matches no case and runs no step. It then goes
                // on to the version write after the finally block.
                switch (majorVersion)
                {
                    case 0:
                        // A minor value with no case here, such as 3 or 11, reaches the default
                        // and throws. The exception skips the version write at the end.
                        switch (minorVersion)
                        {
                            case 1:
                                UpdateSchema0Point1To0Point2(command);
                                goto case 2;

                            case 2:
                                throw new System.Exception("Cannot upgrade from 0.2 to 0.3");

                            // Minors 9 and 10 share one step, and 16 and 17 share the next. This
                            // chain continues past the 1.0 step through the 1.x steps up to
                            // 1.3.
                            case 9:
                            case 10:
                                UpdateSchema0Point10To0Point16(command);
                                // Traced for 0.9: UpdateSchema0Point10To0Point16 runs, then goto
                                // case 16 jumps to the next label. The four steps there take the
                                // schema to 1.3, and break leaves the inner switch.
                                goto case 16;

                            case 16:
                            case 17:
                                // The steps run in version order because each assumes the columns
                                // and indexes left by the one before. For example, the 0.16 to 1.0
                                // step drops indexes that the 0.10 to 0.16 step created.
                                UpdateSchema0Point16To1Point0(command);
                                UpdateSchema1Point0To1Point1(command);
                                UpdateSchema1Point1To1Point2(command);
                                UpdateSchema1Point2To1Point3(command);
                                break;

                            default:
                                throw new System.Exception("Cannot upgrade from current schema.");
                        }

                        break;

                    case 1:
                        // This inner switch has no default. 1.3 and any higher minor match
                        // nothing, run no step, and still reach the version write after the
                        // finally block.
                        switch (minorVersion)
                        {
                            // Traced for 1.0: the goto chain runs 1.0 to 1.1, 1.1 to 1.2 and 1.2
                            // to 1.3 in that order. 1.1 enters one step later, and 1.2 runs only
                            // the last step.
                            case 0:
                                UpdateSchema1Point0To1Point1(command);

                                // Purposefully do not reset the minor version number here.
                                // All of the upgrades do need to be applied to the (1,0) schema,
                                // but all upgrades are now hard coded to the latest version. There
                                // is no need to leave the version in an intermediate state between
                                // 1.0 and 1.3.
                                goto case 1;

                            case 1:
                                UpdateSchema1Point1To1Point2(command);

                                // See the comment above
                                goto case 2;

                            case 2:
                                UpdateSchema1Point2To1Point3(command);
                                break;
                        }

                        break;
                }
            }
            finally
            {
                // The null guards cover the case where the provider switch threw before anything
                // was assigned. Exceptions from the steps still propagate after this cleanup.
                if (connection != null)
                {
                    connection.Dispose();
                }

                if (command != null)
                {
                    command.Dispose();
                }
            }

            // Reached only if nothing above threw, so a failed upgrade never reaches this
            // assignment. The values are the literals 1 and 3 rather than the constants. They are
            // written after the upgrade connection was disposed, which for VistaDB has ended its
            // exclusive open of the file.
            SystemTable.SchemaMajorVersion = 1;
            SystemTable.SchemaMinorVersion = 3;
        }

        //// <summary>
        //// Returns a database connection.
        //// </summary>
        //// <returns>The database connection.</returns> 
        public static System.Data.Common.DbConnection GetDbConnection()
        {
            // The returned connection is not open. The caller owns it and must open and dispose
            // it, as FixSeed does with a using block.
            return GetDbConnection(DataAccessParameters);
        }

        //// <summary>
        //// Returns a database connection for the data access parameters.
        //// </summary>
        //// <returns>The database connection.</returns> 
        public static System.Data.Common.DbConnection GetDbConnection(DataAccessParameters dataAccessParameters)
        {
            System.Data.Common.DbConnection dbConnection;
            // DataServer picks the provider type, which receives the matching connection string.
            // The result is typed as DbConnection so callers can stay provider-neutral.
            switch (dataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    dbConnection = new VistaDB.Provider.VistaDBConnection(GetConnectionString(dataAccessParameters));
                    break;
                case DataServer.MsSql:
                    dbConnection = new System.Data.SqlClient.SqlConnection(GetConnectionString(dataAccessParameters));
                    break;
                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }

            return dbConnection;
        }

        //// <summary>
        //// Returns a DbDataAdapter.
        //// </summary>
        //// <returns>The DbDataAdapter.</returns>
        public static System.Data.Common.DbDataAdapter GetDbDataAdapter(string selectCommand, DataAccessParameters dataAccessParameters)
        {
            // The connection string is built before the switch, so MsSql parameters without
            // MsSqlParameters throw there first. The adapter gets the string, not a connection,
            // and opens and closes its own connection when it fills or updates.
            var connectionString = GetConnectionString(dataAccessParameters);
            System.Data.Common.DbDataAdapter dbDataAdapter;
            switch (dataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    dbDataAdapter = new VistaDB.Provider.VistaDBDataAdapter(selectCommand, connectionString);
                    break;
                case DataServer.MsSql:
                    dbDataAdapter = new System.Data.SqlClient.SqlDataAdapter(selectCommand, connectionString);
                    break;
                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }

            return dbDataAdapter;
        }

        //// <summary>
        //// Returns a DbCommandBuilder.
        //// </summary>
        //// <returns>The DbCommandBuilder.</returns>
        public static System.Data.Common.DbCommandBuilder GetCommandBuilder(System.Data.Common.DbDataAdapter adapter, DataAccessParameters dataAccessParameters)
        {
            var connectionString = GetConnectionString(dataAccessParameters);
            // The adapter is cast to the concrete type of the provider that DataServer names, so
            // an adapter from the other provider throws InvalidCastException. The builder derives
            // insert, update and delete commands from the adapter's select command.
            switch (dataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    var vistaDBDataAdapter = (VistaDB.Provider.VistaDBDataAdapter)adapter;
                    return new VistaDB.Provider.VistaDBCommandBuilder(vistaDBDataAdapter);
                case DataServer.MsSql:
                    var sqlDataAdapter = (System.Data.SqlClient.SqlDataAdapter)adapter;
                    return new System.Data.SqlClient.SqlCommandBuilder(sqlDataAdapter);
                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }
        }

        //// <summary>
        //// Returns a DbCommand for use with the specified connection and DataAccessParameters using 
        //// the provided command text.
        //// </summary>
        public static System.Data.Common.DbCommand GetDbCommand(string commandText, System.Data.Common.DbConnection connection, DataAccessParameters dataAccessParameters)
        {
            System.Data.Common.DbCommand dbCommand;
            // The connection is cast to the provider type that DataServer names, so a connection
            // from the other provider throws InvalidCastException. The command comes back
            // unexecuted, with no parameters.
            switch (dataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    dbCommand = new VistaDB.Provider.VistaDBCommand(
                        commandText, (VistaDB.Provider.VistaDBConnection)connection);
                    break;
                case DataServer.MsSql:
                    dbCommand = new System.Data.SqlClient.SqlCommand(
                        commandText, (System.Data.SqlClient.SqlConnection)connection);
                    break;
                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }

            return dbCommand;
        }

        //// <summary>
        //// Returns a DbCommand for use with the specified connection using the provided command text.
        //// </summary>
        public static System.Data.Common.DbCommand GetDbCommand(string commandText, System.Data.Common.DbConnection connection)
        {
            // Uses the static parameters, so the connection passed in must come from the provider
            // that the last Initialize call chose.
            return GetDbCommand(commandText, connection, DataAccessParameters);
        }

        //// <summary>
        //// Adds the specified parameter to the specified collection for the database.
        //// </summary>
        public static void AddParameterWithValue(System.Data.Common.DbParameterCollection collection, string parameterName, object value)
        {
            // The collection passed in must belong to the provider that the static parameters
            // name, since the overload casts it to that type.
            AddParameterWithValue(collection, parameterName, value, DataAccessParameters);
        }

        //// <summary>
        //// Adds the specified parameter to the specified collection for the database.
        //// </summary>
        public static void AddParameterWithValue(System.Data.Common.DbParameterCollection collection, string parameterName, object value, DataAccessParameters dataAccessParameters)
        {
            // GetDataValue turns null into DBNull before AddWithValue, because ADO.NET treats a
            // parameter whose Value is null as not supplied rather than as SQL NULL. AddWithValue
            // infers the parameter's database type from the runtime type of the value.
            switch (dataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    var vistaDBCollection = (VistaDB.Provider.VistaDBParameterCollection)collection;
                    vistaDBCollection.AddWithValue(parameterName, GetDataValue(value));
                    break;
                case DataServer.MsSql:
                    var sqlCollection = (System.Data.SqlClient.SqlParameterCollection)collection;
                    sqlCollection.AddWithValue(parameterName, GetDataValue(value));
                    break;
                default:
                    throw new System.Exception(Properties.Resources.StringDataAccessNotInitialized);
            }
        }

        //// <summary>
        //// Returns a DbDataAdapter.
        //// </summary>
        //// <returns>The DbDataAdapter.</returns>
        internal static System.Data.Common.DbDataAdapter GetDbDataAdapter(string selectCommand)
        {
            // The adapter holds only a connection string, so a later Initialize call does not
            // retarget an adapter that was already made.
            return GetDbDataAdapter(selectCommand, DataAccessParameters);
        }

        //// <summary>
        //// Returns a DbCommandBuilder.
        //// </summary>
        //// <returns>The DbCommandBuilder.</returns>
        internal static System.Data.Common.DbCommandBuilder GetDbCommandBuilder(System.Data.Common.DbDataAdapter adapter)
        {
            // The adapter passed in must have been made for the current DataServer, since the
            // overload casts it to that provider's adapter type.
            return GetCommandBuilder(adapter, DataAccessParameters);
        }

        //// <summary>
        //// Returns the value as a System.Object instance that is DBNull if value is null.
        //// </summary>
        //// <param name="value">A System.Object instance that represents the source of the data.</param>
        //// <returns>A System.Object instance that is DBNull if value is null; otherwise it returns value.</returns>
        private static object GetDataValue(object value)
        {
            // Only a null reference is replaced: null gives DBNull.Value, while 0 stays 0 and "x"
            // stays "x".
            return value == null ? (object)System.DBNull.Value : value;
        }

        //// <summary>
        //// Sets the identity seed to the current max of the table adding one.
        //// </summary>
        //// <param name="table">The table.</param>
        //// <param name="primaryKey">The primary key.</param>
        private static void FixSeed(string table, string primaryKey)
        {
            // One connection serves both statements. The using block disposes it even when a
            // statement throws.
            using (var connection = GetDbConnection(DataAccessParameters))
            {
                // The query text is concatenated from the table and column names passed in, which
                // FixSeeds supplies as fixed literals.
                var command = GetDbCommand("SELECT MAX(" + primaryKey + ") FROM " + table, connection);
                connection.Open();
                // MAX returns DBNull for an empty table, which is treated as a maximum of 0.
                var maxValue = command.ExecuteScalar();
                // ExecuteScalar returns null when the query yields no row. Both null and DBNull
                // give 0; any other maximum is converted, and a value outside int range makes
                // Convert.ToInt32 throw OverflowException.
                var seedIncrement = maxValue == null || maxValue is System.DBNull ? 0 : System.Convert.ToInt32(maxValue);
                // The identity restarts one past the current maximum: a table whose largest key is
                // 41 gets IDENTITY(42,1), and an empty table gets IDENTITY(1,1). The number uses
                // the invariant culture, so the SQL text does not depend on the machine's regional
                // settings.
                command = GetDbCommand("ALTER TABLE " + table + " ALTER COLUMN " + primaryKey + " INT IDENTITY(" + (seedIncrement + 1).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",1) NOT NULL", connection);
                command.ExecuteNonQuery();
                connection.Close();
            }
        }

        //// <summary>
        //// Creates the System table.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements with.</param>
        private static void CreateSystemTable(System.Data.IDbCommand command)
        {
            // The text columns are nullable, and the insert below leaves them unset. The two
            // version columns and three date columns are NOT NULL, so the insert must fill all
            // five.
            command.CommandText =
                "CREATE TABLE [dbo].[System](" +
                "[SchemaMajorVersion] [int] NOT NULL," +
                "[SchemaMinorVersion] [int] NOT NULL," +
                "[LastBackupDate] [datetime] NOT NULL," +
                "[LastPackDate] [datetime] NOT NULL," +
                "[CustomerIdentifier] [nvarchar](450)," +
                "[GUID] [nvarchar](450)," +
                "[MachineIdentifier] [nvarchar](450)," +
                "[LastMachineIdentifierCheck] [datetime] NOT NULL," +
                "[ExamAcquisitionKey] [nvarchar](450)," +
                "[NetworkKey] [nvarchar](450))";
            command.ExecuteNonQuery();

            // Inserts the only row, stamped with the code's current schema version, so a new
            // database counts as current at once. All three dates start at SqlDateTime.MinValue.
            // The values are formatted into quoted literals instead of being passed as parameters.
            command.CommandText = string.Format(
                "INSERT INTO System (" +
                "SchemaMajorVersion, SchemaMinorVersion, LastBackupDate, LastPackDate, LastMachineIdentifierCheck) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}')",
                DataAccessLayer.SchemaMajorVersion,
                DataAccessLayer.SchemaMinorVersion,
                System.Data.SqlTypes.SqlDateTime.MinValue,
                System.Data.SqlTypes.SqlDateTime.MinValue,
                System.Data.SqlTypes.SqlDateTime.MinValue);
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Creates the Patients table.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements with.</param>
        private static void CreatePatientsTable(System.Data.IDbCommand command)
        {
            // PatientId is an IDENTITY key starting at 1 with a step of 1, the same seed form that
            // FixSeed later rewrites. Only NameLast, NameFirst, Gender and CreatedDate are
            // required, and Gender falls back to 0 when an insert omits it.
            command.CommandText =
                    "CREATE TABLE [dbo].[Patients](" +
                    "[PatientId] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY," +
                    "[BridgeId] [nvarchar](450)," +
                    "[NameLast] [nvarchar](450) NOT NULL," +
                    "[NameFirst] [nvarchar](450) NOT NULL," +
                    "[NameMiddle] [nvarchar](450)," +
                    "[DateOfBirth] [datetime]," +
                    "[GovernmentId] [nvarchar](450)," +
                    "[Gender] [int] DEFAULT '0' NOT NULL," +
                    "[StreetAddress1] [nvarchar](450)," +
                    "[StreetAddress2] [nvarchar](450)," +
                    "[City] [nvarchar](450)," +
                    "[State] [nvarchar](450)," +
                    "[PostalCode] [nvarchar](450)," +
                    "[PhoneHome] [nvarchar](450)," +
                    "[PhoneWork] [nvarchar](450)," +
                    "[PhoneMobile] [nvarchar](450)," +
                    "[EmailAddress] [nvarchar](450)," +
                    "[CreatedDate] [datetime] NOT NULL)";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Creates the Exams table.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements with.</param>
        private static void CreateExamsTable(System.Data.IDbCommand command)
        {
            // PatientId is nullable, so an exam can exist without a patient. The foreign key added
            // later accepts NULL but rejects an id that matches no patient.
            command.CommandText =
                    "CREATE TABLE [dbo].[Exams](" +
                    "[ExamId] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY," +
                    "[PatientId] [int]," +
                    "[ClioLayout] [nvarchar](4000) NOT NULL," +
                    "[CreatedDate] [datetime] NOT NULL)";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Creates the Images table.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements with.</param>
        private static void CreateImagesTable(System.Data.IDbCommand command)
        {
            // PatientId, ExamId and PlaceholderIndex are nullable, and the image adjustment
            // columns are NOT NULL with defaults. An insert that names only Source,
            // PlaceholderType and CreatedDate therefore succeeds. Description and AdvancedFilter
            // are the columns that the 1.2 and 1.3 steps add to upgraded databases.
            command.CommandText =
                    "CREATE TABLE [dbo].[ClioImages](" +
                    "[ClioImageId] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY," +
                    "[PatientId] [int]," +
                    "[ExamId] [int]," +
                    "[Source] [nvarchar] (450) NOT NULL," +
                    "[PlaceholderIndex] [int]," +
                    "[PlaceholderType] [int] NOT NULL," +
                    "[ToothNumbers] [nvarchar] (450)," +
                    "[CreatedDate] [datetime] NOT NULL," +
                    "[UmPerPixel] [float] DEFAULT '0' NOT NULL," +
                    "[Hash] [nvarchar] (450)," +
                    "[Rotation] [int] DEFAULT '0' NOT NULL," +
                    "[Mirrored] [bit] DEFAULT '0' NOT NULL," +
                    "[Inverted] [bit] DEFAULT '0' NOT NULL," +
                    "[Gamma] [float] DEFAULT '1.0' NOT NULL," +
                    "[Contrast] [int] DEFAULT '0' NOT NULL," +
                    "[ColorizeGamma] [float] DEFAULT '1.0' NOT NULL," +
                    "[ColorizeContrast] [int] DEFAULT '0' NOT NULL," +
                    "[ReliefGamma] [float] DEFAULT '1.0' NOT NULL," +
                    "[ReliefContrast] [int] DEFAULT '0' NOT NULL," +
                    "[Filter] [int] DEFAULT '0' NOT NULL," +
                    "[Description] [nvarchar] (450)," +
                    "[AdvancedFilter] [nvarchar] (128))";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Creates the foreign keys.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements with.</param>
        private static void CreateForeignKeys(System.Data.IDbCommand command)
        {
            // Each constraint needs its referenced table and that table's primary key, so this
            // runs only after all three tables exist. The constraint names are the ones the 0.16
            // to 1.0 step gives these keys on upgrade.
            command.CommandText = "ALTER TABLE Exams ADD CONSTRAINT "
                + "FK_Exams_Patients FOREIGN KEY ("
                + "PatientId) REFERENCES Patients"
                + "(PatientId)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ADD CONSTRAINT "
                + "FK_ClioImages_Patients FOREIGN KEY ("
                + "PatientId) REFERENCES Patients"
                + "(PatientId)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ADD CONSTRAINT "
                + "FK_ClioImages_Exams FOREIGN KEY ("
                + "ExamId) REFERENCES Exams"
                + "(ExamId)";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Creates the indexes.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements with.</param>
        private static void CreateIndexes(System.Data.IDbCommand command)
        {
            // Only SQL Server gets indexes on the foreign key columns, named after the constraints
            // they support. VistaDB databases get just the four IX indexes below from this method.
            if (DataAccessParameters.DataServer == DataServer.MsSql)
            {
                command.CommandText = "CREATE INDEX FK_ClioImages_Exams ON "
                    + "ClioImages (ExamId)";
                command.ExecuteNonQuery();
                command.CommandText = "CREATE INDEX FK_ClioImages_Patients ON "
                    + "ClioImages (PatientId)";
                command.ExecuteNonQuery();
                command.CommandText = "CREATE INDEX FK_Exams_Patients ON "
                    + "Exams (PatientId)";
                command.ExecuteNonQuery();
            }

            // These four index names match what the 0.16 to 1.0 and 1.0 to 1.1 steps leave on an
            // upgraded database, so new and upgraded databases end with the same IX indexes. A new
            // index belongs both here and in a new upgrade step.
            command.CommandText = "CREATE INDEX IX_Patients_BridgeId ON "
                    + "Patients (BridgeId)";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE INDEX IX_Patients_NameFirst ON "
                + "Patients (NameFirst)";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE INDEX IX_Patients_NameLast ON "
                + "Patients (NameLast)";
            command.ExecuteNonQuery();

            // CreatedDate DESC orders each patient's exams newest first within the index.
            command.CommandText = "CREATE INDEX IX_Exams_PatientId_CreatedDate ON "
                + "Exams (PatientId, CreatedDate DESC)";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Updates the database schema from 0.1 to 0.2.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements.</param>
        private static void UpdateSchema0Point1To0Point2(System.Data.IDbCommand command)
        {
            // The two providers take different sp_rename syntax: the VistaDB text wraps the
            // arguments in parentheses, and the SQL Server text does not. Both rename
            // GovernmentIdNumber to GovernmentId and ZipCode to PostalCode in one batch, separated
            // by a semicolon.
            switch (DataAccessParameters.DataServer)
            {
                case DataServer.VistaDb:
                    command.CommandText = "EXEC sp_rename ('"
                        + "Patients."
                        + "GovernmentIdNumber', '"
                        + "GovernmentId', 'COLUMN')"
                        + ";EXEC sp_rename ('"
                        + "Patients."
                        + "ZipCode', '"
                        + "PostalCode', 'COLUMN')";
                    break;

                case DataServer.MsSql:
                    command.CommandText = "EXEC sp_rename '"
                        + "Patients."
                        + "GovernmentIdNumber', '"
                        + "GovernmentId', 'COLUMN'"
                        + ";EXEC sp_rename '"
                        + "Patients."
                        + "ZipCode', '"
                        + "PostalCode', 'COLUMN'";
                    break;
            }

            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Updates the database schema from 0.10 to 0.16.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements.</param>
        private static void UpdateSchema0Point10To0Point16(System.Data.IDbCommand command)
        {
            // The new columns are added as nullable. LastMachineIdentifierCheck must be filled for
            // existing rows before it can become NOT NULL, which is why the UPDATE runs between
            // the two ALTER statements. Text columns start here as nvarchar(max), and the 0.16 to
            // 1.0 step narrows them to 450.
            command.CommandText =
                "ALTER TABLE System ADD " +
                "[CustomerIdentifier] [nvarchar](max)," +
                "[GUID] [nvarchar](max)," +
                "[MachineIdentifier] [nvarchar](max)," +
                "[LastMachineIdentifierCheck] [datetime]," +
                "[ExamAcquisitionKey] [nvarchar](max)," +
                "[NetworkKey] [nvarchar](max)";
            command.ExecuteNonQuery();

            command.CommandText = string.Format(
                "UPDATE System SET LastMachineIdentifierCheck = '{0}'",
                System.Data.SqlTypes.SqlDateTime.MinValue);
            command.ExecuteNonQuery();

            command.CommandText =
                "ALTER TABLE System ALTER COLUMN " +
                "[LastMachineIdentifierCheck] [datetime] NOT NULL";
            command.ExecuteNonQuery();

            // Both names are short-lived in the upgrade chain. The 0.16 to 1.0 step drops these
            // two indexes and recreates them as IX_Patients_BridgeId and
            // IX_Exams_PatientId_CreatedDate.
            command.CommandText = "CREATE INDEX PatientsBridgeIdIndex ON Patients (BridgeId)";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE INDEX ExamsPatientIdIndex ON Exams (PatientId, CreatedDate DESC)";
            command.ExecuteNonQuery();

            // UmPerPixel is added NOT NULL with a default, so existing image rows receive 0
            // instead of breaking the constraint.
            command.CommandText =
                "ALTER TABLE ClioImages ADD " +
                "[ToothNumbers] [nvarchar] (max)," +
                "[UmPerPixel] [float] DEFAULT '0' NOT NULL," +
                "[Hash] [nvarchar] (max)";
            command.ExecuteNonQuery();

            // The 0.16 to 1.0 step later drops this index on every server.
            command.CommandText = "CREATE INDEX ClioImagesExamIdIndex ON ClioImages (ExamId)";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Updates the database schema from 0.16 to 1.0.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements.</param>
        private static void UpdateSchema0Point16To1Point0(System.Data.IDbCommand command)
        {
            // Narrows the text columns from nvarchar(max) to 450. The step does not shorten stored
            // values first, so it assumes none is longer than 450 characters.
            command.CommandText = "ALTER TABLE System ALTER COLUMN [CustomerIdentifier] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE System ALTER COLUMN [GUID] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE System ALTER COLUMN [MachineIdentifier] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE System ALTER COLUMN [ExamAcquisitionKey] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE System ALTER COLUMN [NetworkKey] [nvarchar](450)";
            command.ExecuteNonQuery();

            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [BridgeId] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [NameLast] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [NameFirst] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [NameMiddle] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [GovernmentId] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [StreetAddress1] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [StreetAddress2] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [City] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [State] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [PostalCode] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [PhoneHome] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [PhoneWork] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [PhoneMobile] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Patients ALTER COLUMN [EmailAddress] [nvarchar](450)";
            command.ExecuteNonQuery();

            // The BridgeId index is kept throughout and only renamed by a drop and recreate, like
            // the Exams index further down.
            command.CommandText = "DROP INDEX PatientsBridgeIdIndex on Patients";
            command.ExecuteNonQuery();
            command.CommandText = "CREATE INDEX IX_Patients_BridgeId ON Patients (BridgeId)";
            command.ExecuteNonQuery();

            // PatientId is altered first so that it accepts NULL, and then rows holding -1 become
            // NULL. This must happen before the foreign keys are added at the end, since -1
            // matches no Patients row.
            command.CommandText = "ALTER TABLE Exams ALTER COLUMN [PatientId] [int]";
            command.ExecuteNonQuery();
            command.CommandText = "UPDATE Exams SET PatientId = NULL WHERE PatientId = -1";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE Exams ALTER COLUMN [ClioLayout] [nvarchar](4000)";
            command.ExecuteNonQuery();

            command.CommandText = "DROP INDEX ExamsPatientIdIndex on Exams";
            command.ExecuteNonQuery();
            command.CommandText = "CREATE INDEX IX_Exams_PatientId_CreatedDate ON Exams (PatientId, CreatedDate DESC)";
            command.ExecuteNonQuery();

            // The same pattern applies to the three optional ClioImages columns: make the column
            // nullable, then turn -1 into NULL.
            command.CommandText = "ALTER TABLE ClioImages ALTER COLUMN [PatientId] [int]";
            command.ExecuteNonQuery();
            command.CommandText = "UPDATE ClioImages SET PatientId = NULL WHERE PatientId = -1";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ALTER COLUMN [ExamId] [int]";
            command.ExecuteNonQuery();
            command.CommandText = "UPDATE ClioImages SET ExamId = NULL WHERE ExamId = -1";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ALTER COLUMN [PlaceholderIndex] [int]";
            command.ExecuteNonQuery();
            command.CommandText = "UPDATE ClioImages SET PlaceholderIndex = NULL WHERE PlaceholderIndex = -1";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ALTER COLUMN [Source] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ALTER COLUMN [ToothNumbers] [nvarchar](450)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ALTER COLUMN [Hash] [nvarchar](450)";
            command.ExecuteNonQuery();

            // Dropped on every server. On SQL Server, FK_ClioImages_Exams replaces it just below;
            // on VistaDB, no index on ExamId is recreated.
            command.CommandText = "DROP INDEX ClioImagesExamIdIndex on ClioImages";
            command.ExecuteNonQuery();

            if (DataAccessParameters.DataServer == DataServer.MsSql)
            {
                command.CommandText = "CREATE INDEX FK_ClioImages_Exams ON ClioImages (ExamId)";
                command.ExecuteNonQuery();
                command.CommandText = "CREATE INDEX FK_ClioImages_Patients ON ClioImages (PatientId)";
                command.ExecuteNonQuery();
                command.CommandText = "CREATE INDEX FK_Exams_Patients ON Exams (PatientId)";
                command.ExecuteNonQuery();
            }

            // Added last, after every -1 has become NULL and the indexes exist. The names and
            // definitions match CreateForeignKeys.
            command.CommandText = "ALTER TABLE Exams ADD CONSTRAINT FK_Exams_Patients FOREIGN KEY (PatientId) REFERENCES Patients(PatientId)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ADD CONSTRAINT FK_ClioImages_Patients FOREIGN KEY (PatientId) REFERENCES Patients(PatientId)";
            command.ExecuteNonQuery();
            command.CommandText = "ALTER TABLE ClioImages ADD CONSTRAINT FK_ClioImages_Exams FOREIGN KEY (ExamId) REFERENCES Exams(ExamId)";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Updates the database schema from 1.0 to 1.1.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements.</param>
        private static void UpdateSchema1Point0To1Point1(System.Data.IDbCommand command)
        {
            // These are the same two name indexes that CreateIndexes builds for a new database.
            command.CommandText = "CREATE INDEX IX_Patients_NameFirst ON "
                + "Patients (NameFirst)";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE INDEX IX_Patients_NameLast ON "
                + "Patients (NameLast)";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Updates the database schema from 1.1 to 1.2.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements.</param>
        private static void UpdateSchema1Point1To1Point2(System.Data.IDbCommand command)
        {
            // Added as nullable, so existing rows get NULL and no default is needed.
            command.CommandText = "ALTER TABLE ClioImages ADD ["
                + "Description] [nvarchar](450)";
            command.ExecuteNonQuery();
        }

        //// <summary>
        //// Updates the database schema from 1.2 to 1.3.
        //// </summary>
        //// <param name="command">The database command to execute the SQL statements.</param>
        private static void UpdateSchema1Point2To1Point3(System.Data.IDbCommand command)
        {
            // The width of 128 characters matches the AdvancedFilter column that CreateImagesTable
            // defines for a new database.
            command.CommandText = "ALTER TABLE ClioImages ADD ["
                + "AdvancedFilter] [nvarchar](128)";
            command.ExecuteNonQuery();
        }
    }
}
