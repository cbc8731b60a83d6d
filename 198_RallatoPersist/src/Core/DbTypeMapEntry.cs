/*
 * Mutable value type pairing a CLR type with its matching DbType and SqlDbType for type lookups.
 */
using System;
using System.Data;

namespace Rallato.Persist.Core
{
	public struct DbTypeMapEntry
	{
		public DbTypeMapEntry(Type type, DbType dbType, SqlDbType sqlDbType)
		{
			Type = type;
			DbType = dbType;
			SqlDbType = sqlDbType;
		}

		public Type Type;
		public DbType DbType;
		public SqlDbType SqlDbType;
	}
}
