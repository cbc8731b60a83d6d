/*
 * Contract for running SQL through native handles. StartTransaction yields a connection handle,
 * which the execute, select, commit and rollback calls take. ExecuteSqlSelect yields a cursor,
 * which is advanced with CursorNext, read, and released with CloseCursor.
 */
using System;
using System.Text;

namespace Rallato.InstallHelper.Classes.Interfaces
{
    public interface IFddUtilsHelper : IDisposable
    {
        IntPtr StartTransaction();

        bool CommitTransaction(IntPtr connection);

        void RollbackTransaction(IntPtr connection);

        bool ExecuteSql(IntPtr connection, string sqlStmt);

        IntPtr ExecuteSqlSelect(IntPtr connection, string sqlCommand);
        
        string ReadQueryResult(IntPtr connection, IntPtr cursor);

        /// <summary>
        /// The caller supplies the buffer and its size for the column text.
        /// </summary>
        bool ReadCursorString(IntPtr connection, IntPtr cursor, int columnIndex, StringBuilder sqlBuffer, int sqlBufferSize);

        bool CursorNext(IntPtr cursor);

        void CloseCursor(IntPtr cursor);
    }
}
