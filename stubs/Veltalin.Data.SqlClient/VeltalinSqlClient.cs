// Stand-in for the c-tree client Veltalin.Data.SqlClient: its connection, command, adapter and exception hand on to System.Data.Odbc.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

namespace Veltalin.Data.SqlClient
{
    public sealed class VeltalinSqlConnection : DbConnection
    {
        internal readonly OdbcConnection Inner = new OdbcConnection();

        public VeltalinSqlConnection() { }
        public VeltalinSqlConnection(string connectionString) { ConnectionString = connectionString; }

        string _connectionString;

        /// <summary>
        /// The client's own keys (UID, PWD, Database, ...) go to the local ODBC data source that
        /// stands in for the server.
        /// </summary>
        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; Inner.ConnectionString = "DSN=c-treeACE ODBC Driver;" + value; }
        }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Close() { Inner.Close(); }
        public override void Open() { VeltalinSqlException.Run(() => { Inner.Open(); return 0; }); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand() { return new VeltalinSqlCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class VeltalinSqlCommand : DbCommand
    {
        readonly OdbcCommand _inner = new OdbcCommand();
        VeltalinSqlConnection _connection;

        public VeltalinSqlCommand() { }
        public VeltalinSqlCommand(string commandText, VeltalinSqlConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get { return _inner.CommandText; } set { _inner.CommandText = value; } }
        public override int CommandTimeout { get { return _inner.CommandTimeout; } set { _inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _inner.CommandType; } set { _inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return _inner.UpdatedRowSource; } set { _inner.UpdatedRowSource = value; } }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (VeltalinSqlConnection)value; _inner.Connection = _connection == null ? null : _connection.Inner; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return _inner.Transaction; } set { _inner.Transaction = (OdbcTransaction)value; } }

        public override void Cancel() { _inner.Cancel(); }
        public override void Prepare() { _inner.Prepare(); }
        protected override DbParameter CreateDbParameter() { return _inner.CreateParameter(); }
        public override int ExecuteNonQuery() { return VeltalinSqlException.Run(() => _inner.ExecuteNonQuery()); }
        public override object ExecuteScalar() { return VeltalinSqlException.Run(() => _inner.ExecuteScalar()); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return VeltalinSqlException.Run(() => _inner.ExecuteReader(behavior)); }
    }

    public sealed class VeltalinSqlDataAdapter : DbDataAdapter
    {
        public VeltalinSqlDataAdapter() { }
        public VeltalinSqlDataAdapter(VeltalinSqlCommand selectCommand) { SelectCommand = selectCommand; }
    }

    /// <summary>
    /// A server error: the native error number and the driver's message.
    /// </summary>
    [Serializable]
    public class VeltalinSqlException : DbException
    {
        public VeltalinSqlException(int errorNumber, string errorMessage) : base(errorMessage)
        {
            ErrorNumber = errorNumber;
            ErrorMessage = errorMessage;
        }

        public int ErrorNumber { get; private set; }
        public string ErrorMessage { get; private set; }

        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (OdbcException e)
            {
                OdbcError first = e.Errors.Count > 0 ? e.Errors[0] : null;
                throw new VeltalinSqlException(first == null ? 0 : first.NativeError, first == null ? e.Message : first.Message);
            }
        }
    }
}
