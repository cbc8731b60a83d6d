// Stand-in for SQL Anywhere's client iAnywhere.Data.SQLAnywhere: connection, command, parameter, reader and exception hand on to System.Data.Odbc (the practice database stand-in), with the few SQL Anywhere forms that PostgreSQL words otherwise translated (SACommand.Dialect).
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text.RegularExpressions;

namespace iAnywhere.Data.SQLAnywhere
{
    public enum SADbType { Bit, DateTime, Integer, LongVarchar, Numeric, SmallInt, VarChar }

    public sealed class SAConnection
    {
        internal readonly OdbcConnection Inner = new OdbcConnection();

        /// <summary>The client's keys (UID, PWD, ...) go to the local ODBC data source that stands in for the server.</summary>
        public SAConnection(string connectionString) { Inner.ConnectionString = "DSN=c-treeACE ODBC Driver;" + connectionString; }

        public ConnectionState State { get { return Inner.State; } }
        public void Open() { SAException.Run(() => { Inner.Open(); return 0; }); }
        public void Close() { Inner.Close(); }
        public SACommand CreateCommand() { return new SACommand(this); }
    }

    public sealed class SACommand : IDisposable
    {
        readonly OdbcCommand _inner;

        internal SACommand(SAConnection connection) { _inner = connection.Inner.CreateCommand(); Parameters = new SAParameterCollection(_inner.Parameters); }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public SAParameterCollection Parameters { get; private set; }

        public SAParameter CreateParameter() { return new SAParameter(); }

        /// <summary>A procedure is called through ODBC's call escape with one marker per parameter.</summary>
        void Prepare()
        {
            _inner.CommandText = CommandType != CommandType.StoredProcedure ? Dialect(CommandText)
                : "{call " + CommandText + "(" + string.Join(",", new string[_inner.Parameters.Count].Select(_ => "?")) + ")}";
        }

        /// <summary>
        /// SQL Anywhere's forms that PostgreSQL words otherwise: a temporary option is a setting of the connection's
        /// session (kept, and checked by nothing, as the plain edition does), @@identity the session's last generated key,
        /// BIT a truth value, a table's RENAME takes TO, and a procedure is a SQL function: its RESULT the table it
        /// returns (none: void), its BEGIN ... END the function's body.
        /// </summary>
        static string Dialect(string sql)
        {
            const RegexOptions I = RegexOptions.IgnoreCase;
            sql = Regex.Replace(sql, @"^\s*SET\s+TEMPORARY\s+OPTION\s+(\w+)\s*=", "SET sa.$1 =", I);
            sql = Regex.Replace(sql, @"@@identity\b", "lastval()", I);
            sql = Regex.Replace(sql, @"\bbit\b", "boolean", I);
            sql = Regex.Replace(sql, @"^(\s*ALTER\s+TABLE\s+\S+\s+RENAME)(\s+\w+\s*)$", "$1 TO$2", I);
            if (!Regex.IsMatch(sql, @"^\s*(CREATE|DROP)\s+(OR\s+REPLACE\s+)?PROCEDURE\b", I)) return sql;
            sql = Regex.Replace(sql, @"\bPROCEDURE\b", "FUNCTION", I);
            bool result = Regex.IsMatch(sql, @"\bRESULT\s*\(", I);
            sql = Regex.Replace(sql, @"\bRESULT\s*\(", "RETURNS TABLE (", I);
            sql = new Regex(@"\bBEGIN\b", I).Replace(sql, m => (result ? "" : "RETURNS void ") + "LANGUAGE sql AS $$", 1);
            return Regex.Replace(sql, @"\bEND\s*$", m => "$$", I);
        }

        public int ExecuteNonQuery() { Prepare(); return SAException.Run(() => _inner.ExecuteNonQuery()); }
        public object ExecuteScalar() { Prepare(); return SAException.Run(() => _inner.ExecuteScalar()); }
        public SADataReader ExecuteReader() { Prepare(); return new SADataReader(SAException.Run(() => _inner.ExecuteReader())); }
        public void Dispose() { _inner.Dispose(); }
    }

    public sealed class SAParameterCollection
    {
        readonly OdbcParameterCollection _inner;
        internal SAParameterCollection(OdbcParameterCollection inner) { _inner = inner; }

        public SAParameter Add(SAParameter parameter) { _inner.Add(parameter.Inner); return parameter; }
        public void AddRange(SAParameter[] parameters) { foreach (SAParameter p in parameters) Add(p); }
    }

    public sealed class SAParameter
    {
        internal readonly OdbcParameter Inner = new OdbcParameter();
        SADbType _type;

        public SAParameter() { }
        /// <summary>The type follows the value, as the client infers it.</summary>
        public SAParameter(string parameterName, object value) { Inner.ParameterName = parameterName; Inner.Value = value; }

        public SADbType SADbType
        {
            get { return _type; }
            set
            {
                _type = value;
                switch (value)
                {
                    case SADbType.Bit: Inner.OdbcType = OdbcType.Bit; break;
                    case SADbType.DateTime: Inner.OdbcType = OdbcType.DateTime; break;
                    case SADbType.Integer: Inner.OdbcType = OdbcType.Int; break;
                    case SADbType.SmallInt: Inner.OdbcType = OdbcType.SmallInt; break;
                    case SADbType.Numeric: Inner.OdbcType = OdbcType.Numeric; break;
                    default: Inner.OdbcType = OdbcType.VarChar; break;
                }
            }
        }
        public ParameterDirection Direction { get { return Inner.Direction; } set { Inner.Direction = value; } }
        /// <summary>A GUID goes as its text, as the client sends it to a character parameter.</summary>
        public object Value { get { return Inner.Value; } set { Inner.Value = value is Guid ? value.ToString() : value ?? DBNull.Value; } }
        public int Size { get { return Inner.Size; } set { Inner.Size = value; } }
        public byte Precision { get { return Inner.Precision; } set { Inner.Precision = value; } }
        public byte Scale { get { return Inner.Scale; } set { Inner.Scale = value; } }
    }

    public sealed class SADataReader : IDisposable
    {
        readonly OdbcDataReader _inner;
        internal SADataReader(OdbcDataReader inner) { _inner = inner; }

        public int FieldCount { get { return _inner.FieldCount; } }
        public bool Read() { return _inner.Read(); }
        public bool IsDBNull(int i) { return _inner.IsDBNull(i); }
        public string GetString(int i) { return Convert.ToString(_inner.GetValue(i)); }
        public int GetInt32(int i) { return Convert.ToInt32(_inner.GetValue(i)); }
        public short GetInt16(int i) { return Convert.ToInt16(_inner.GetValue(i)); }
        public bool GetBoolean(int i) { return Convert.ToBoolean(_inner.GetValue(i)); }
        public DateTime GetDateTime(int i) { return Convert.ToDateTime(_inner.GetValue(i)); }
        public void Close() { _inner.Close(); }
        public void Dispose() { _inner.Dispose(); }
    }

    public sealed class SAError
    {
        internal SAError(string message) { Message = message; }
        public string Message { get; private set; }
    }

    public sealed class SAException : Exception
    {
        SAException(OdbcException inner) : base(inner.Message, inner)
        {
            Errors = new SAError[inner.Errors.Count];
            for (int i = 0; i < Errors.Length; i++) Errors[i] = new SAError(inner.Errors[i].Message);
        }

        public SAError[] Errors { get; private set; }

        internal static T Run<T>(Func<T> call)
        {
            try { return call(); }
            catch (OdbcException ex) { throw new SAException(ex); }
        }
    }
}
