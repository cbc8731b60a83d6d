/*
 * Turns a VeltalinSqlException into a plain Exception whose message joins the error number, the
 * provider's error message and the exception message; any other exception is returned as the same
 * object. EntityInfoStruct and ColumnTuple are plain field holders that EntityFactory fills once
 * per entity type and caches.
 */
using System;

namespace Rallato.Persist.Core
{
    /// <summary>
    /// Converter for Veltalin exceptions to friendlier exceptions
    /// </summary>
    public class ExceptionConverter
    {
        /// <summary>
        /// Converts Veltalin exceptions to something more friendly that the user can use.
        /// </summary>
        /// <param name="e">The exception to convert</param>
        /// <returns>The converted exception</returns>
        public static Exception ConvertVeltalinException(Exception e)
        {
            if (e is global::Veltalin.Data.SqlClient.VeltalinSqlException)
            {
                global::Veltalin.Data.SqlClient.VeltalinSqlException ce = (global::Veltalin.Data.SqlClient.VeltalinSqlException)e;
                // ErrorNumber 50 with ErrorMessage "x" and Message "y" gives "50: x, y". The new
                // exception has no inner exception, so the original type and stack trace are not
                // carried over.
                e = new Exception(string.Format("{0}: {1}, {2}",
                    ce.ErrorNumber,
                    ce.ErrorMessage,
                    e.Message));
            }

            return e;
        }
    }

    /// <summary>
    /// Per-type metadata. Each list holds the columns of one role, while _allColumns holds every
    /// tuple, sorted by ColumnName.
    /// </summary>
    internal class EntityInfoStruct
    {
        internal string _primaryTableName;
        internal string _nameSQLStatement;
        internal string _foreignTableName;
        internal System.Collections.Generic.List<ColumnTuple> _allColumns;
        internal System.Collections.Generic.List<ColumnTuple> _primaryTableColumns;
        internal System.Collections.Generic.List<ColumnTuple> _foreignTableColumns;
        internal System.Collections.Generic.List<ColumnTuple> _primaryKeys;
        internal System.Collections.Generic.List<ColumnTuple> _foriegnKeys;
        internal System.Collections.Generic.List<ColumnTuple> _timestampKeys;
        internal bool _isReadOnlyClass;
    }

    /// <summary>
    /// One mapped column. OrdinalIndex is -1 unless a stored-procedure ordinal is given, and
    /// ColumnAliasName equals ColumnName unless a conversion expression replaces it.
    /// </summary>
    internal class ColumnTuple
    {
        internal string ColumnName;
        internal string ColumnAliasName;
        internal System.Reflection.MemberInfo MemberInfo;
        internal int OrdinalIndex;
        internal bool ExcludeFromWrites;
    }
}
