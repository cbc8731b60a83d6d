/*
 * Supplies new ODBC connection, command and data adapter objects through explicit IDataProvider
 * members, which are callable only through the interface.
 */
using System.Data;
using System.Data.Odbc;
using Rallato.Persist.Common;

namespace  Rallato.Persist.Core.Providers
{
	public sealed class OdbcProvider : IDataProvider
	{
		IDbConnection IDataProvider.CreateConnectionObject()
		{
			return new OdbcConnection();
		}

		IDbCommand IDataProvider.CreateCommandObject()
		{			
			return new OdbcCommand();
		}

		IDbDataAdapter IDataProvider.CreateDataAdapter()
		{
			return new OdbcDataAdapter();
		}
	}
}
