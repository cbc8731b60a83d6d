/*
 * Creates ADO.NET connection, command and data adapter objects through provider-neutral
 * System.Data interfaces.
 */
using System.Data;

namespace Rallato.Persist.Common
{
    public interface IDataProvider
    {
        #region Methods

        IDbConnection CreateConnectionObject();

        IDbCommand CreateCommandObject();

        IDbDataAdapter CreateDataAdapter();

        #endregion
    }
}
