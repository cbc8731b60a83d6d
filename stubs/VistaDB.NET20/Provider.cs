// Stand-in for the VistaDB client: ADO.NET classes that hand each call on to a SQLite file (Mono.Data.Sqlite), the T-SQL
// forms that its callers send turned into SQLite's (string + as ||, CONVERT to a dd/mm/yyyy date, GETUTCDATE() as the UTC time
// now, @@IDENTITY as the last inserted rowid).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace VistaDB.Diagnostic
{
    public class VistaDBException : DbException
    {
        public VistaDBException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace VistaDB.Provider
{
    using VistaDB.Diagnostic;

    public class VistaDBConnection : DbConnection
    {
        private string _connectionString;
        private string _file = "";
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public VistaDBConnection() { }
        public VistaDBConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>
        /// Only the Data Source (the database file) is handed on; open modes and pool sizes are VistaDB's own.
        /// </summary>
        public override string ConnectionString
        {
            get => _connectionString;
            set
            {
                _connectionString = value;
                var match = Regex.Match(value ?? "", @"Data Source\s*=\s*'?([^';]*)'?", RegexOptions.IgnoreCase);
                _file = match.Success ? match.Groups[1].Value : "";
                Inner.ConnectionString = match.Success ? "Data Source=" + _file : "";
            }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner.Close();

        public override void Open()
        {
            if (!System.IO.File.Exists(_file))
                throw new VistaDBException("Database file not found: " + _file, null);
            Wrap(Inner.Open);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => new VistaDBCommand(null, this);
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }

        public static void ClearAllPools() => SqliteConnection.ClearAllPools();

        /// <summary>
        /// Compacts the database file.
        /// </summary>
        public static void PackDatabase(string fileName)
        {
            using (var connection = new VistaDBConnection("Data Source='" + fileName + "'"))
            using (var command = new VistaDBCommand("VACUUM", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        internal static T Wrap<T>(Func<T> call)
        {
            try { return call(); }
            catch (SqliteException e) { throw new VistaDBException(e.Message, e); }
        }

        internal static void Wrap(Action call) => Wrap(() => { call(); return 0; });
    }

    public class VistaDBCommand : DbCommand
    {
        private VistaDBConnection _connection;
        private readonly VistaDBParameterCollection _parameters = new VistaDBParameterCollection();
        internal readonly SqliteCommand Inner = new SqliteCommand();

        public VistaDBCommand() { }

        public VistaDBCommand(string commandText, VistaDBConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get => Inner.CommandText; set => Inner.CommandText = value == null ? null : Dialect(value); }
        public override int CommandTimeout { get => Inner.CommandTimeout; set => Inner.CommandTimeout = value; }
        public override CommandType CommandType { get => Inner.CommandType; set => Inner.CommandType = value; }
        public override UpdateRowSource UpdatedRowSource { get => Inner.UpdatedRowSource; set => Inner.UpdatedRowSource = value; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbParameterCollection DbParameterCollection => _parameters;

        protected override DbConnection DbConnection
        {
            get => _connection;
            set { _connection = (VistaDBConnection)value; Inner.Connection = _connection?.Inner; }
        }

        protected override DbTransaction DbTransaction { get => Inner.Transaction; set => Inner.Transaction = (SqliteTransaction)value; }
        public override void Cancel() => Inner.Cancel();
        public override void Prepare() => Inner.Prepare();
        protected override DbParameter CreateDbParameter() => new SqliteParameter();
        public override int ExecuteNonQuery() => Run(Inner.ExecuteNonQuery);
        public override object ExecuteScalar() => Run(Inner.ExecuteScalar);
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Run(() => Inner.ExecuteReader(behavior));

        /// <summary>
        /// Outside the quoted literals: a + next to a literal joins strings (@name + '%'), CONVERT(varchar(n), x, 103) is x as dd/mm/yyyy,
        /// GETUTCDATE() the UTC time now and @@IDENTITY the key that the last insert numbered.
        /// </summary>
        private static string Dialect(string sql)
        {
            string[] parts = Regex.Split(sql, "('(?:[^']|'')*')");
            for (int i = 0; i < parts.Length; i += 2)
            {
                if (i > 0) parts[i] = Regex.Replace(parts[i], @"^\s*\+", " ||");
                if (i + 1 < parts.Length) parts[i] = Regex.Replace(parts[i], @"\+\s*$", "|| ");
                parts[i] = Regex.Replace(parts[i], @"CONVERT\s*\(\s*n?varchar\s*\(\s*\d+\s*\)\s*,\s*([^,()]+?)\s*,\s*103\s*\)", "strftime('%d/%m/%Y', $1)", RegexOptions.IgnoreCase);
                parts[i] = Regex.Replace(parts[i], @"GETUTCDATE\s*\(\s*\)", "datetime('now')", RegexOptions.IgnoreCase);
                parts[i] = Regex.Replace(parts[i], @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            }
            return string.Concat(parts);
        }

        private T Run<T>(Func<T> call)
        {
            Inner.Parameters.Clear();
            foreach (SqliteParameter parameter in _parameters)
                Inner.Parameters.Add(parameter);
            return VistaDBConnection.Wrap(call);
        }
    }

    public class VistaDBParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> _items = new List<DbParameter>();

        public DbParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new SqliteParameter(parameterName.StartsWith("@") ? parameterName : "@" + parameterName, value);
            _items.Add(parameter);
            return parameter;
        }

        public override int Count => _items.Count;
        public override object SyncRoot => _items;
        public override int Add(object value) { _items.Add((DbParameter)value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (var value in values) Add(value); }
        public override void Clear() => _items.Clear();
        public override bool Contains(object value) => _items.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => _items.GetEnumerator();
        protected override DbParameter GetParameter(int index) => _items[index];
        protected override DbParameter GetParameter(string parameterName) => _items[IndexOf(parameterName)];
        public override int IndexOf(object value) => _items.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName) => _items.FindIndex(p => p.ParameterName.TrimStart('@') == parameterName.TrimStart('@'));
        public override void Insert(int index, object value) => _items.Insert(index, (DbParameter)value);
        public override void Remove(object value) => _items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => _items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => _items.RemoveAt(IndexOf(parameterName));
        protected override void SetParameter(int index, DbParameter value) => _items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => _items[IndexOf(parameterName)] = value;
    }

    public class VistaDBDataAdapter : DbDataAdapter
    {
        public VistaDBDataAdapter(string selectCommandText, string connectionString)
        {
            SelectCommand = new VistaDBCommand(selectCommandText, new VistaDBConnection(connectionString));
        }
    }

    public class VistaDBCommandBuilder : DbCommandBuilder
    {
        public VistaDBCommandBuilder(VistaDBDataAdapter adapter)
        {
            DataAdapter = adapter;
            QuotePrefix = "[";
            QuoteSuffix = "]";
        }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) => "@p" + parameterOrdinal;
        protected override string GetParameterName(string parameterName) => "@" + parameterName;
        protected override string GetParameterPlaceholder(int parameterOrdinal) => "@p" + parameterOrdinal;

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
        }
    }
}
