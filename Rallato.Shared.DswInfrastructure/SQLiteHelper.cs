using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using Rallato.Persist.Core;

namespace Rallato.Shared.DswInfrastructure
{
    /// <summary>
    /// The conversion file (SQLite, "&lt;conversion&gt;.dsw" in the common folder): copies of the
    /// practice tables that the wizard sets up, as they were when the wizard first ran ("&lt;table&gt;_org",
    /// listed in the table Initial) and as they are when the setup is sent ("&lt;table&gt;").
    /// </summary>
    public static class SQLiteHelper
    {
        private static SqliteConnection _connection;

        /// <summary>
        /// Set by the wizard's start: only a server with a conversion note works on the conversion file.
        /// </summary>
        public static bool TrialMode { get; set; }

        public static string DatabaseName
        {
            get { return Path.Combine(GlobalData.CommonFolder, GlobalData.ConversionNote.Notetext + ".dsw"); }
        }

        internal static SqliteConnection Connection
        {
            get
            {
                if (_connection == null)
                {
                    _connection = new SqliteConnection("Data Source=" + DatabaseName);
                    _connection.Open();
                }
                return _connection;
            }
        }

        /// <summary>
        /// Runs a statement on the conversion file; names[i] takes values[i].
        /// </summary>
        public static int ExecuteQuery(string query, string[] names = null, string[] values = null)
        {
            using (var command = CreateCommand(query, names, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        public static bool IfTableExists(string table)
        {
            return Count("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @param1 COLLATE NOCASE", table) > 0;
        }

        public static bool IfInitialTableCopyWasCreated(string table)
        {
            return IfTableExists("Initial") && Count("SELECT COUNT(*) FROM Initial WHERE TableName = @param1 COLLATE NOCASE", table) > 0;
        }

        /// <summary>
        /// Keeps the practice table as it is before the wizard changes it, once: "&lt;table&gt;_org".
        /// </summary>
        public static void CreateInitialTableCopy(string table, string where = null)
        {
            string copy = table + "_org";
            if (IfInitialTableCopyWasCreated(copy))
            {
                return;
            }
            CopyTable(table, copy, where);
            ExecuteQuery("INSERT INTO Initial VALUES (@param1)", new[] { "@param1" }, new[] { copy });
        }

        /// <summary>
        /// The two provider tables (RSC, ERXPROVINFO) are copied whole.
        /// </summary>
        public static void CreateInitialTableCopy(string table, bool wholeTable)
        {
            CreateInitialTableCopy(table, (string)null);
        }

        /// <summary>
        /// Copies the practice table as it is now into the conversion file, replacing an earlier copy.
        /// </summary>
        public static void MoveTableToSqLite(string table, string where = null)
        {
            CopyTable(table, table, where);
        }

        public static void MoveTableToSqLite(string table, bool wholeTable)
        {
            MoveTableToSqLite(table, (string)null);
        }

        public static void CloseQLiteFile()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
                _connection = null;
            }
        }

        private static void CopyTable(string source, string target, string where)
        {
            using (Connection practice = new Manager().CreateConnection())
            using (IDbCommand select = practice.CreateCommand())
            {
                select.CommandText = "SELECT * FROM admin." + source + (string.IsNullOrEmpty(where) ? string.Empty : " WHERE " + where);
                using (IDataReader reader = select.ExecuteReader())
                {
                    var columns = new List<string>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        columns.Add(reader.GetName(i).ToUpperInvariant());
                    }

                    ExecuteQuery("DROP TABLE IF EXISTS " + target);
                    ExecuteQuery("CREATE TABLE " + target + " (" + string.Join(", ", columns) + ")");
                    using (var transaction = Connection.BeginTransaction())
                    {
                        string insert = "INSERT INTO " + target + " VALUES (" + string.Join(", ", columns.ConvertAll(c => "@" + c)) + ")";
                        while (reader.Read())
                        {
                            using (var command = new SqliteCommand(insert, Connection, transaction))
                            {
                                for (int i = 0; i < columns.Count; i++)
                                {
                                    command.Parameters.AddWithValue("@" + columns[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
                                }
                                command.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                    }
                }
            }
        }

        private static long Count(string query, string value)
        {
            using (var command = CreateCommand(query, new[] { "@param1" }, new[] { value }))
            {
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        internal static SqliteCommand CreateCommand(string query, string[] names, object[] values)
        {
            var command = new SqliteCommand(query, Connection);
            if (names != null)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    command.Parameters.AddWithValue(names[i], values[i]);
                }
            }
            return command;
        }
    }
}
