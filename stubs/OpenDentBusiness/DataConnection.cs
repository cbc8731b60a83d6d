// Stand-in for OpenDentBusiness's DataConnection: keeps the connection string that every call of this stand-in opens.
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Data;

namespace OpenDentBusiness
{
    public enum DatabaseType
    {
        MySql
    }

    public class DataConnection
    {
        internal static string ConnectionString;

        public static string BuildSimpleConnectionString(DatabaseType dbType, string serverName, string database, string user, string password)
        {
            return new MySqlConnectionStringBuilder
            {
                Server = serverName, Database = database, UserID = user, Password = password,
                SslMode = MySqlSslMode.None, ConvertZeroDateTime = true
            }.ConnectionString;
        }

        /// <summary>
        /// Opens the database once, so a wrong server or login fails here.
        /// </summary>
        public void SetDb(string connectionString)
        {
            using (var connection = new MySqlConnection(connectionString))
                connection.Open();
            ConnectionString = connectionString;
        }
    }

    /// <summary>
    /// Queries with parameters @p0, @p1, ... on the connection that SetDb set.
    /// </summary>
    public static class Db
    {
        private static MySqlCommand Command(MySqlConnection connection, string sql, object[] args)
        {
            var command = new MySqlCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("@p" + i, args[i]);
            return command;
        }

        public static List<T> Query<T>(Func<IDataRecord, T> read, string sql, params object[] args)
        {
            if (DataConnection.ConnectionString == null)
                throw new InvalidOperationException("No database: DataConnection.SetDb was not called.");
            var rows = new List<T>();
            using (var connection = new MySqlConnection(DataConnection.ConnectionString))
            {
                connection.Open();
                using (var reader = Command(connection, sql, args).ExecuteReader())
                    while (reader.Read())
                        rows.Add(read(reader));
            }
            return rows;
        }

        /// <summary>
        /// Runs an insert or update; returns the key that an insert generated.
        /// </summary>
        public static long NonQ(string sql, params object[] args)
        {
            using (var connection = new MySqlConnection(DataConnection.ConnectionString))
            {
                connection.Open();
                var command = Command(connection, sql, args);
                command.ExecuteNonQuery();
                return command.LastInsertedId;
            }
        }

        public static DateTime Date(IDataRecord r, int i) => r.IsDBNull(i) ? DateTime.MinValue : r.GetDateTime(i);
        public static long Long(IDataRecord r, int i) => r.IsDBNull(i) ? 0 : Convert.ToInt64(r.GetValue(i));
        public static string Text(IDataRecord r, int i) => r.IsDBNull(i) ? null : r.GetString(i);
    }
}
