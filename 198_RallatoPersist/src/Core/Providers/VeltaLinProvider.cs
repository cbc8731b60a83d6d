/*
 * Creates new Veltalin client connection, command and data adapter instances for IDataProvider
 * callers. Each object comes back unconfigured, so the caller must supply the connection string
 * and command text.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Rallato.Persist.Common;

using Veltalin.Data.SqlClient;

namespace Rallato.Persist.Core.Providers
{
	public sealed class VeltaLinProvider : IDataProvider
	{
		IDbConnection IDataProvider.CreateConnectionObject()
		{
			return new VeltalinSqlConnection();
		}

		IDbCommand IDataProvider.CreateCommandObject()
		{
			return new VeltalinSqlCommand();
		}

		IDbDataAdapter IDataProvider.CreateDataAdapter()
		{
			return new VeltalinSqlDataAdapter();
		}
	}
}
