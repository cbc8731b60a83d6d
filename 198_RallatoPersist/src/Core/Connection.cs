using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Rallato.Persist.Common;

namespace Rallato.Persist.Core
{
    /// <summary>
    /// A database connection from Manager: builds each command with the manager's generator, binds
    /// the values, and reads the rows into entities. The first command opens the connection, and it
    /// stays open until Close or Dispose.
    /// </summary>
    public class Connection : IGenerationConnection
    {
        readonly Manager _manager;
        readonly IDbConnection _connection;
        IDbTransaction _transaction;

        internal Connection(Manager manager)
        {
            _manager = manager;
            _connection = manager.Provider.CreateConnectionObject();
            _connection.ConnectionString = manager.ConnectionString;
        }

        #region Connection and transaction

        public void Open()
        {
            if (_connection.State != ConnectionState.Open)
            {
                Run(() => { _connection.Open(); return 0; });
            }
        }

        public void Open(bool readOnly)
        {
            Open();
            if (readOnly)
            {
                BeginTransaction();
            }
        }

        public void Close()
        {
            _transaction = null;
            _connection.Close();
        }

        public bool IsConnectionOpen()
        {
            return _connection.State == ConnectionState.Open;
        }

        public void BeginTransaction()
        {
            Open();
            // A connection holds one transaction: one already begun (Open(true)) is kept.
            if (_transaction == null)
                _transaction = _connection.BeginTransaction();
        }

        public void Commit()
        {
            _transaction.Commit();
            _transaction = null;
        }

        public void Rollback()
        {
            _transaction.Rollback();
            _transaction = null;
        }

        public bool IsTransactionOpened()
        {
            return _transaction != null;
        }

        /// <summary>
        /// A command on this connection, in its open transaction.
        /// </summary>
        public IDbCommand CreateCommand()
        {
            return Prepare(_connection.CreateCommand());
        }

        public void Dispose()
        {
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction = null;
            }
            _connection.Dispose();
        }

        #endregion

        #region Entities

        public T GetEntity<T>(object key) where T : IPersistData, new()
        {
            return GetEntity<T>(new object[] { key });
        }

        public T GetEntity<T>(params object[] keyValues) where T : IPersistData, new()
        {
            IDbCommand cmd = _manager.CommandGenerator.GenerateKeySelect(typeof(T), _manager);
            EntityFactory.FillParameterValues(keyValues, cmd.Parameters);
            return Select<T>(cmd).FirstOrDefault();
        }

        public bool EntityExists<T>(object[] keyValues) where T : IPersistData
        {
            IDbCommand cmd = _manager.CommandGenerator.GenerateExistStatement(typeof(T), _manager);
            EntityFactory.FillParameterValues(keyValues, cmd.Parameters);
            return Convert.ToInt32(Execute(cmd, c => c.ExecuteScalar())) > 0;
        }

        public List<T> GetEntities<T>()
        {
            return Select<T>(_manager.CommandGenerator.GenerateSelect(typeof(T), _manager));
        }

        public List<T> GetEntities<T>(string procedureName)
        {
            return GetEntities<T>(procedureName, new object[0]);
        }

        public List<T> GetEntities<T>(string procedureName, object argument)
        {
            return GetEntities<T>(procedureName, new object[] { argument });
        }

        /// <summary>
        /// Runs the DefineFilter named procedureName; the arguments bind to its parameters in order.
        /// </summary>
        public List<T> GetEntities<T>(string procedureName, params object[] arguments)
        {
            IDbCommand cmd = _manager.CommandGenerator.GenerateFilterSelect(typeof(T), procedureName, _manager);
            EntityFactory.FillParameterValues(arguments, cmd.Parameters);
            return Select<T>(cmd);
        }

        /// <summary>
        /// Runs the base select of T with the filter's where clause and its values in order.
        /// </summary>
        public EntityCollection<T> GetEntitiesAdHoc<T>(AddhocFilterItems filters)
        {
            return GetEntitiesAdHoc<T>(filters.AddHocFilter, filters.ParameterNames.ToArray(), filters.ParameterValues.ToArray());
        }

        /// <summary>
        /// The same with the where clause, its parameter names and their values given apart.
        /// </summary>
        public EntityCollection<T> GetEntitiesAdHoc<T>(string whereClause, string[] parameterNames, object[] parameterValues)
        {
            AdHocFilterAttribute adHoc = new AdHocFilterAttribute { Filter = whereClause, ParameterNames = parameterNames };
            IDbCommand cmd = _manager.CommandGenerator.GenerateAdHockFilterSelect(typeof(T), adHoc, _manager);
            EntityFactory.FillParameterValues(parameterValues, cmd.Parameters);
            return EntityCollection<T>.PopulatedCollection(Select<T>(cmd));
        }

        public string GenerateBaseSelectStatementStringForAdhocQuery<T>() where T : IPersistData, new()
        {
            return _manager.CommandGenerator.GenerateSelect(typeof(T), _manager).CommandText;
        }

        public void InsertEntity(object entity)
        {
            RefuseReadOnly(entity);
            IDbCommand cmd = _manager.CommandGenerator.GenerateInsert(entity, _manager);
            EntityFactory.FillParameterValues(entity, cmd.Parameters);
            EntityFactory.AddConstantColumnParameters(entity.GetType(), cmd);
            Execute(cmd, c => c.ExecuteNonQuery());
            UpdateEntityIdentity(entity);
        }

        public int UpdateEntity(object entity)
        {
            RefuseReadOnly(entity);
            IDbCommand cmd = _manager.CommandGenerator.GenerateUpdate(entity, _manager);
            EntityFactory.FillParameterValues(entity, cmd.Parameters);
            return Execute(cmd, c => c.ExecuteNonQuery());
        }

        public void DeleteEntity(object entity)
        {
            RefuseReadOnly(entity);
            IDbCommand cmd = _manager.CommandGenerator.GenerateDelete(entity.GetType(), _manager);
            EntityFactory.FillParameterValues(entity, cmd.Parameters);
            Execute(cmd, c => c.ExecuteNonQuery());
        }

        /// <summary>
        /// Reads the generated key of an AutoNumber member back into the entity.
        /// </summary>
        public void UpdateEntityIdentity(object entity)
        {
            Open();
            // Inside a transaction the generator's command must run in it (ODBC refuses it otherwise).
            Run(() => _manager.CommandGenerator.UpdateEntityIdentity(entity, _transaction == null ? _connection : new InTransaction(_connection, _transaction)));
        }

        /// <summary>
        /// Marks the object stale when the row's timestamp no longer matches the one it was read
        /// with.
        /// </summary>
        public void UpdateStalenessFlag(IPersistData dataObject)
        {
            IDbCommand cmd = _manager.CommandGenerator.GenerateTimeStampKeySelect(dataObject.GetType(), _manager);
            EntityFactory.FillParameterValues(dataObject, cmd.Parameters);
            object stamp = Execute(cmd, c => c.ExecuteScalar());
            if (dataObject.AutoModifiedTimeIsValid && stamp is DateTime && (DateTime)stamp != dataObject.AutoModifiedTime)
            {
                ((PersistData)dataObject).DataIsStale = true;
            }
        }

        #endregion

        #region Literal SQL and stored procedures

        public object ExecuteSQLScalarQuery(string SQLStatement)
        {
            return ExecuteSQLScalarQuery(SQLStatement, null);
        }

        public object ExecuteSQLScalarQuery(string sqlStatement, params SPParamTuple[] paramaters)
        {
            return Execute(Literal(CommandType.Text, sqlStatement, paramaters), ScalarOrRecordsAffected);
        }

        /// <summary>
        /// The first value of the first row; a statement that returns no rows at all (an INSERT, UPDATE
        /// or DELETE) answers with the number of rows it changed rather than null, since callers (266's
        /// claim status writes) take a null answer for a failed write.
        /// </summary>
        private static object ScalarOrRecordsAffected(IDbCommand command)
        {
            using (IDataReader reader = command.ExecuteReader())
            {
                if (reader.FieldCount == 0)
                    return reader.RecordsAffected;
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        public int ExecuteSQLNonQuery(string SQLStatement, params SPParamTuple[] paramaters)
        {
            return Execute(Literal(CommandType.Text, SQLStatement, paramaters), c => c.ExecuteNonQuery());
        }

        /// <summary>
        /// Output and input/output parameters hand their values back through the tuples passed in.
        /// </summary>
        public int ExecuteStoredProc(string storedProcName, params SPParamTuple[] paramaters)
        {
            return Execute(Literal(CommandType.StoredProcedure, storedProcName, paramaters), c =>
            {
                int result = c.ExecuteNonQuery();
                for (int i = 0; paramaters != null && i < paramaters.Length; i++)
                    if (paramaters[i].Direction != ParameterDirection.Input)
                        paramaters[i].Value = ((IDataParameter)c.Parameters[i]).Value;
                return result;
            });
        }

        public List<T> ExecuteStoredProcSelect<T>(string storedProcName, params SPParamTuple[] paramaters)
        {
            return Select<T>(Literal(CommandType.StoredProcedure, storedProcName, paramaters));
        }

        public List<T> ExecuteSQLQuerySelect<T>(string SQLStatement)
        {
            return ExecuteSQLQuerySelect<T>(SQLStatement, null);
        }

        public List<T> ExecuteSQLQuerySelect<T>(string SQLStatement, params SPParamTuple[] paramaters)
        {
            return Select<T>(Literal(CommandType.Text, SQLStatement, paramaters));
        }

        /// <summary>
        /// One item a row: the value itself for a one-column result, else a List of the row's
        /// values.
        /// </summary>
        public List<object> ExecuteSQLQuerySelect(string sqlStatement, params SPParamTuple[] parameters)
        {
            return Execute(Literal(CommandType.Text, sqlStatement, parameters), c =>
            {
                List<object> rows = new List<object>();
                using (IDataReader reader = c.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        rows.Add(values.Length == 1 ? values[0] : values.ToList());
                    }
                }
                return rows;
            });
        }

        /// <summary>
        /// Runs the stored procedure mapped on I with the input's values and reads rows of R.
        /// </summary>
        public List<R> ExecuteStoredProcSelect<R, I>(I input)
        {
            IDbCommand cmd = _manager.CommandGenerator.GenerateStoredProcedureCommand(typeof(I), _manager);
            EntityFactory.FillParameterValues(input, cmd.Parameters);
            return Select<R>(cmd);
        }

        public R ExecuteStoredProc<R, I>(I input)
        {
            return ExecuteStoredProcSelect<R, I>(input).FirstOrDefault();
        }

        /// <summary>
        /// The server's time through a connection of its own (the record classes' static form of GetServerTime).
        /// </summary>
        public static DateTime GetTheServerTime() => ServerTime.GetServerTime(null);

        public DateTime GetServerTime()
        {
            return Convert.ToDateTime(ExecuteSQLScalarQuery("SELECT CURRENT_TIMESTAMP"));
        }

        /// <summary>
        /// Writes the audit lines as one row of the audit table (proclog3, as 134's AuditLogRecord maps
        /// it) at the server's time: the first line, then the second on a line of its own. This layer
        /// knows no logged-in user, so the row's user is empty; bold is how the audit viewer shows the
        /// second line and is not stored.
        /// </summary>
        public bool WriteAuditLog(int auditType, string line1, string line2, bool boldLine2)
        {
            DateTime now = GetServerTime();
            string text = string.IsNullOrEmpty(line2) ? line1 ?? string.Empty : (line1 ?? string.Empty) + "\r\n" + line2;
            return ExecuteSQLNonQuery("INSERT INTO admin.proclog3 (auditdate, audittime, audittype, userid, data) VALUES (?, ?, ?, ?, ?)",
                new SPParamTuple("auditdate", now), new SPParamTuple("audittime", (int)now.TimeOfDay.TotalSeconds),
                new SPParamTuple("audittype", auditType), new SPParamTuple("userid", new byte[0]),
                new SPParamTuple("data", System.Text.Encoding.Default.GetBytes(text))) == 1;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Records of classes mapped on a view or a named query are read only.
        /// </summary>
        static void RefuseReadOnly(object entity)
        {
            if (EntityFactory.GenerateInfoStruct(entity.GetType())._isReadOnlyClass)
            {
                throw new InvalidOperationException(entity.GetType().Name + " is mapped on a view or a query and is read only.");
            }
        }

        IDbCommand Literal(CommandType commandType, string commandText, SPParamTuple[] paramaters)
        {
            return _manager.CommandGenerator.CreateLiteralSQLCmd(commandType, commandText, _manager, paramaters);
        }

        IDbCommand Prepare(IDbCommand cmd)
        {
            // .NET's OdbcCommand sends a stored procedure as the ODBC call escape; Mono's sends the bare name.
            if (cmd is System.Data.Odbc.OdbcCommand && cmd.CommandType == CommandType.StoredProcedure)
            {
                // A name given as a whole call ("call admin.p(?,?)", as 007 writes it, or "admin.p(?,?)", as 018's RxRecord) keeps its own markers.
                cmd.CommandText = cmd.CommandText.TrimStart().StartsWith("call ", StringComparison.OrdinalIgnoreCase)
                    ? "{" + cmd.CommandText.Trim() + "}"
                    : cmd.CommandText.TrimEnd().EndsWith(")") ? "{call " + cmd.CommandText.Trim() + "}"
                    : "{call " + cmd.CommandText + "(" + string.Join(",", Enumerable.Repeat("?", cmd.Parameters.Count)) + ")}";
                cmd.CommandType = CommandType.Text;
            }
            Open();
            cmd.Connection = _connection;
            cmd.Transaction = _transaction;
            return cmd;
        }

        R Execute<R>(IDbCommand cmd, Func<IDbCommand, R> call)
        {
            using (cmd)
            {
                Prepare(cmd);
                return Run(() => call(cmd));
            }
        }

        /// <summary>
        /// Database errors from the Veltalin client come back in the friendlier form.
        /// </summary>
        static R Run<R>(Func<R> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                Exception converted = ExceptionConverter.ConvertVeltalinException(e);
                if (converted == e)
                {
                    throw;
                }
                throw converted;
            }
        }

        /// <summary>
        /// Builds one T a row; loaded records start clean.
        /// </summary>
        List<T> Select<T>(IDbCommand cmd)
        {
            return Execute(cmd, c =>
            {
                using (IDataReader reader = c.ExecuteReader())
                {
                    DynamicBuilder<T> builder = DynamicBuilder<T>.CreateBuilder(reader, EntityFactory.GenerateInfoStruct(typeof(T)));
                    List<T> list = new List<T>(new EntityCollection<T>(builder, reader));
                    foreach (PersistData loaded in list.OfType<PersistData>())
                    {
                        loaded.Dirty = false;
                        loaded.KeyValueChanged = false;
                    }
                    return list;
                }
            });
        }

        #endregion

        /// <summary>
        /// The connection as a command generator sees it while a transaction is open: its commands
        /// are made in that transaction.
        /// </summary>
        sealed class InTransaction : IDbConnection
        {
            readonly IDbConnection _c;
            readonly IDbTransaction _t;

            public InTransaction(IDbConnection c, IDbTransaction t) { _c = c; _t = t; }

            public IDbCommand CreateCommand() { IDbCommand cmd = _c.CreateCommand(); cmd.Transaction = _t; return cmd; }
            public string ConnectionString { get => _c.ConnectionString; set => _c.ConnectionString = value; }
            public int ConnectionTimeout => _c.ConnectionTimeout;
            public string Database => _c.Database;
            public ConnectionState State => _c.State;
            public IDbTransaction BeginTransaction() => _t;
            public IDbTransaction BeginTransaction(IsolationLevel il) => _t;
            public void ChangeDatabase(string databaseName) => _c.ChangeDatabase(databaseName);
            public void Close() => _c.Close();
            public void Open() => _c.Open();
            public void Dispose() { }
        }
    }
}
