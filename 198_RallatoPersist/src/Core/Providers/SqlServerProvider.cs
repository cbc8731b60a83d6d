/*
 * Creates new SqlClient connection, command and data adapter objects as explicit IDataProvider
 * members, so callers must hold an IDataProvider reference to use them.
 */
using System.Data;
using System.Data.SqlClient;
using Rallato.Persist.Common;

namespace  Rallato.Persist.Core.Providers
{
	public sealed class SqlServerProvider : IDataProvider
	{
		IDbConnection IDataProvider.CreateConnectionObject()
		{
			return new SqlConnection();
		}

		IDbCommand IDataProvider.CreateCommandObject()
		{			
			return new SqlCommand();
		}

		IDbDataAdapter IDataProvider.CreateDataAdapter()
		{
			return new SqlDataAdapter();
		}
	}
}
