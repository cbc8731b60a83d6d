using System;
using System.Data;
using System.Data.SqlClient;

namespace Automator.ImagingConnector.GalneZo
{
    /// <summary>
    /// Provides abstract logic for accessing rows in the database.
    /// </summary>
    public abstract class TableRowBase
    {
        #region Members

        /// <summary>
        /// This is static, so one connection string is shared by every row type. It must be set
        /// before any row is constructed or any static query runs.
        /// </summary>
        private static string _connectionString;
        /// <summary>
        /// The cache is per instance, so every new row object queries the revision again on first
        /// use.
        /// </summary>
        private int? _databaseRevision;
        protected DataRow DataRow;

        #endregion

        #region Properties

        /// <summary>
        /// Key of the current row being represented.
        /// </summary>
        protected long Id { get; }

        /// <summary>
        /// The name of the table as it exists in Sql Server.
        /// </summary>
        protected abstract string TableName { get; }

        /// <summary>
        /// The primary key field name for the row in Sql Server.
        /// </summary>
        protected abstract string PrimaryKeyName { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Provides functionality to load the corresponding row from the database.
        /// </summary>
        protected TableRowBase(long id)
        {
            Id = id;
            // Loading happens in the constructor, so a missing key throws IndexOutOfRangeException
            // from Rows[0] and no object is created.
            GetAllRowData();
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Sets the connection string used by all TableRowBase instances.
        /// </summary>
        public static void SetConnectionString(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Gets the corresponding SqlConnection for the set connection string.
        /// </summary>
        protected static SqlConnection GetConnection()
        {
            return new SqlConnection(_connectionString);
        }

        /// <summary>
        /// Gets a SqlCommand associated with the specified connection.
        /// </summary>
        protected static SqlCommand GetCommand(string cmdText, SqlConnection connection)
        {
            return new SqlCommand(cmdText, connection);
        }

        /// <summary>
        /// Gets a SqlDataAdapter associated with the specified connection.
        /// </summary>
        protected static SqlDataAdapter GetDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            return new SqlDataAdapter(selectCommandText, selectConnection);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retrieves the database revision from the shard and caches it for subsequent calls.
        /// </summary>
        protected int GetDatabaseRevision()
        {
            if (_databaseRevision != null)
            {
                return (int)_databaseRevision;
            }

            using (var connection = GetConnection())
            using (var command = GetCommand("SELECT ConfigurationValue FROM ShardConfiguration WHERE ConfigurationName = 'DatabaseRevision'", connection))
            {
                connection.Open();
                // The revision is stored as text; int.Parse throws if the setting is missing or
                // not numeric.
                var revision = (string)command.ExecuteScalar();
                connection.Close();

                _databaseRevision = int.Parse(revision);
            }

            return (int)_databaseRevision;
        }

        /// <summary>
        /// Converts the data of the specified column into the specified type.
        /// </summary>
        protected T GetColumnData<T>(string columnName, T valueIfDbNull)
        {
            // The cast T must match the stored CLR type exactly, such as long? for bigint, or
            // unboxing throws.
            return (DataRow[columnName] == DBNull.Value) ? valueIfDbNull : (T)DataRow[columnName];
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Gets all column values from the DB
        /// </summary>
        private void GetAllRowData()
        {
            using (var connection = GetConnection())
            using (var adapter = GetDataAdapter($"SELECT * FROM {TableName} WHERE {PrimaryKeyName} = @id", connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@id", Id);
                using (var ds = new DataSet())
                {
                    adapter.Fill(ds);
                    // The DataRow remains usable after the DataSet is disposed, because disposing
                    // the set does not clear its tables.
                    DataRow = ds.Tables[0].Rows[0];
                }
            }
        }

        #endregion
    }
}
