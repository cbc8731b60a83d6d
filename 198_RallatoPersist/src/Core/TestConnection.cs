/*
 * Implements IConnection for testing. Its transaction, single-entity and most query members are
 * no-ops, return fixed values or throw NotImplementedException, while a few members do real work
 * against SQL Server through ConnectionString. Bulk save builds SELECT and INSERT text from the
 * entity's column metadata and binds one SqlParameter per column using a static CLR-to-SqlDbType
 * table. It then fills a DataSet, appends one DataRow per entity and lets the adapter send the
 * inserts. Loading runs the same SELECT and turns each row back into an entity by parsing the
 * values into property types. Columns named AutoModifiedTimeStamp, matched without regard to case,
 * are left out of the SELECT, the INSERT and the parameters.
 */
#pragma warning disable 1591
using System;
using System.Reflection;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Rallato.Persist.Common;

namespace Rallato.Persist.Core
{
	/// <summary>
	/// TestConnection
	/// Implementation of IConnection
	/// for testing purposes only
	/// </summary>
	public class TestConnection : IConnection, IDisposable
	{
		/// <summary>
		/// This static table is shared by all instances, filled on the first Find and searched
		/// linearly.
		/// </summary>
		private static List<DbTypeMapEntry> _DbTypeList	= new List<DbTypeMapEntry>();

		private Manager _manager;
		public void Open()
		{
		}
		public void Open(bool startTransaction)
		{
		}
		public bool IsConnectionOpen()
		{
			// Reports an open connection even though Open does nothing. The SQL-backed members
			// create their own connections.
			return true;
		}
		public void Close()
		{
		}

		public string ConnectionString { get; set; }

		internal TestConnection(Manager manager)
		{
			_manager = manager;
		}
		public void BeginTransaction()
		{
			return;
		}
		public void Commit()
		{
			return;
		}
		public void Rollback()
		{
			return;
		}

		public T GetEntity<T>(object key)
			where T : IPersistData, new()
		{
			return default(T);
		}
		public DateTime GetServerTime()
		{
			// Returns the local machine clock rather than asking a server.
			return DateTime.Now;
		}
		public object ExecuteSQLScalarQuery(string SQLStatement)
		{
			return null;
		}
		public List<object> ExecuteSQLQuerySelect(string sqlStatement, SPParamTuple[] parameters)
		{
			return null;
		}
		/// <summary>
		/// Unlike the single-key overload, which returns default(T) and so null for reference
		/// types, this overload returns a freshly constructed T.
		/// </summary>
		public T GetEntity<T>(object[] keyValues)
			where T : IPersistData, new()
		{
			return new T();
		}
		public int ExecuteStoredProc(string storedProcName, SPParamTuple[] paramaters)
		{
			return 0;
		}
		public List<T> GetEntities<T>()
		{
			return null;
		}
		public List<T> GetEntities<T>(string procedureName)
		{
			return null;
		}
		List<T> IConnection.GetEntities<T>(string procedureName, object argument)
		{
			return null;
		}

		List<T> IConnection.GetEntities<T>(string procedureName, object[] arguments)
		{
			return null;
		}

		public void InsertEntity(object entity)
		{
			return;
		}
		public void SaveCollection<T>(EntityCollection<T> collection, int dbTableIndex)
		{
			// An empty collection returns before any connection or adapter is created.
			if (collection.Count < 1) return;

			using (SqlConnection con = new SqlConnection(ConnectionString))
			using (SqlDataAdapter dataAdapter = new SqlDataAdapter())
			{
				string sqlSelect = CreateSelectStatement<T>();
				string sqlInsert = CreateInsertCommand<T>();
				dataAdapter.SelectCommand = new SqlCommand(sqlSelect, con);
				dataAdapter.InsertCommand = new SqlCommand(sqlInsert, con);

				// The first item only supplies property types for the parameters. Because each
				// parameter is bound by source column name, the adapter reads every inserted row's
				// values from its own DataRow.
				AddSqlParameters<T>(collection[0], dataAdapter);

				using (DataSet set = new DataSet())
				{
					dataAdapter.Fill(set);
					InsertCollection<T>(collection, dataAdapter, dbTableIndex);
				}
			}
		}
		/// <summary>
		/// Lists columns in metadata order and skips AutoModifiedTimeStamp. For example, columns
		/// Id, Name and AutoModifiedTimeStamp give SELECT Id, Name FROM followed by the table name.
		/// </summary>
		public string CreateSelectStatement<T>()
		{
			string sql = "SELECT ";
			bool first = true;
			EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(typeof(T));
			foreach (ColumnTuple ct in eis._allColumns)			
			{
				if (string.Compare(ct.ColumnName, "AutoModifiedTimeStamp", true) != 0)
				{
					if (first) first = false;
					else sql += ", ";
					sql += ct.ColumnName;
				}
			}
			// The first six characters of the stored table name are dropped and the rest becomes
			// the FROM target, so a name shorter than six characters throws.
			string tableName = eis._primaryTableName.Substring(6);
			sql += " FROM " + tableName;
			return sql;
		}
		public string CreateInsertCommand<T>()
		{
			string sql = "INSERT INTO ";
			EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(typeof(T));
			string tableName = eis._primaryTableName.Substring(6);
			sql += tableName + " (";

			//	COLUMN NAMES
			bool first = true;
			foreach (ColumnTuple ct in eis._allColumns)			
			{
				if (string.Compare(ct.ColumnName, "AutoModifiedTimeStamp", true) != 0)
				{
					if (first) first = false;
					else sql += ", ";
					sql += ct.ColumnName;
				}
			}
			sql += ") VALUES (";

			//	VALUES NAMES
			first = true;
			foreach (ColumnTuple ct in eis._allColumns)			
			{
				if (string.Compare(ct.ColumnName, "AutoModifiedTimeStamp", true) != 0)
				{
					if (first) first = false;
					else sql += ", ";
					sql += "@" + ct.ColumnName;
				}
			}
			sql += ")";

			return sql;
		}
		/// <summary>
		/// Opens a new connection for each call and returns the affected-row count from
		/// ExecuteNonQuery.
		/// </summary>
		public int ExecuteSQLDirectStatement(string commandtext)
		{
			int result = -1;
			using (SqlConnection con = new SqlConnection(ConnectionString))
			{
				con.Open();
				using (SqlCommand cmd = con.CreateCommand())
				{
					cmd.CommandText = commandtext;
					result = cmd.ExecuteNonQuery();
				}
			}
			return result;
		}

		/// <summary>
		/// The adapter's InsertCommand must already be set. One parameter is added per
		/// non-timestamp column, in the same order as CreateInsertCommand.
		/// </summary>
		public void AddSqlParameters<T>(T item, SqlDataAdapter dataAdapter)
		{
			EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(typeof(T));

			foreach (ColumnTuple ct in eis._allColumns)			
			{
				if (string.Compare(ct.ColumnName, "AutoModifiedTimeStamp", true) != 0)
				{
					SqlParameter param = CreateSqlParameter(item, ct);
					dataAdapter.InsertCommand.Parameters.Add(param);
				}
			}
		}

		/// <summary>
		/// Enum properties map through their underlying integral type. A property type missing from
		/// the map, including any nullable type, makes ToSqlDbType throw.
		/// </summary>
		private SqlParameter CreateSqlParameter<T>(T item, ColumnTuple ct)
		{
			string paramName = "@" + ct.ColumnName;
			// The property is found by the member's name on the runtime type, so each column
			// member is expected to be a property.
			PropertyInfo pi = item.GetType().GetProperty(ct.MemberInfo.Name);
			SqlDbType sqlDbType = SqlDbType.Int;
			if (pi.PropertyType.IsEnum)
			{
				sqlDbType = ToSqlDbType(Enum.GetUnderlyingType(pi.PropertyType));
			}
			else
			{
				sqlDbType = ToSqlDbType(pi.PropertyType);
			}
			int parmSize = -1;
			SqlParameter param = new SqlParameter(paramName, sqlDbType, parmSize, ct.ColumnName);
			return param;
		}

		/// <summary>
		/// dbTableIndex selects a table in the filled DataSet, and a single SELECT produces only
		/// index 0.
		/// </summary>
		public EntityCollection<T> LoadAllRecords<T>(int dbTableIndex)
		{
			EntityCollection<T> list = new EntityCollection<T>(null, null);
			using (SqlConnection con = new SqlConnection(ConnectionString))
			using (SqlDataAdapter dataAdapter = new SqlDataAdapter())
			{
				string sqlSelect = CreateSelectStatement<T>();
				dataAdapter.SelectCommand = new SqlCommand(sqlSelect, con);
				using (DataSet set = new DataSet())
				{
					dataAdapter.Fill(set);
					DataTable table = set.Tables[dbTableIndex];
					list = CreateFromDataTable<T>(table);
				}
			}
			return list;
		}

		/// <summary>
		/// Fill runs first so the DataTable gets the schema columns before rows are added. Rows
		/// loaded by Fill are left unchanged, so Update sends only the newly added rows as inserts.
		/// </summary>
		public void InsertCollection<T>(EntityCollection<T> collection, SqlDataAdapter dataAdapter, int tableIndex)
		{
			using (DataSet set = new DataSet())
			{
				dataAdapter.Fill(set);
				DataTable table = set.Tables[tableIndex];
				foreach (T item in collection)
				{
					InsertNewRow<T>(item, table);
				}
				dataAdapter.Update(set);
			}
		}
	
		/// <summary>
		/// A property is copied only where a metadata column name matches a DataTable column
		/// exactly, with case counted. Other columns keep their defaults, for example
		/// AutoModifiedTimeStamp, which the SELECT leaves out.
		/// </summary>
		public void InsertNewRow<T>(T newItem, DataTable dataTable)
		{
			EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(typeof(T));

			DataRow dataRow = dataTable.NewRow();

			foreach (ColumnTuple ct in eis._allColumns)			
			{
				foreach (DataColumn dc in dataTable.Columns)
				{
					if (ct.ColumnName == dc.ColumnName)
					{
						PropertyInfo pi = newItem.GetType().GetProperty(ct.MemberInfo.Name);
						dataRow[ct.ColumnName] = pi.GetValue(newItem, null);
						break;
					}
				}
			}
			// The row enters the table in the Added state, which is what makes the later Update
			// issue its INSERT.
			dataTable.Rows.Add(dataRow);
		}
		public int UpdateEntity(object entity)
		{
			return 0;
		}
		public void DeleteEntity(object entity)
		{
		}
		public int ExecuteSQLNonQuery(string SQLStatement, SPParamTuple[] paramaters)
		{
			return 0;
		}

		public EntityCollection<T> CreateBlankGuy<T>()
		{
			return new EntityCollection<T>(null, null);
		}

		/// <summary>
		/// The foreach casts each element to T, so an element of another type throws
		/// InvalidCastException.
		/// </summary>
		public EntityCollection<T> CreateFormObjectList<T>(object[] data)
		{
			EntityCollection<T> list = new EntityCollection<T>(null, null);
			foreach (T t in data)
			{
				list.Add(t);
			}
			return list;
		}

		/// <summary>
		/// Creates one T per row through its parameterless constructor. DBNull cells are skipped,
		/// leaving the property at its initial value, and a cell is ignored when its column name
		/// has no case-sensitive metadata match.
		/// </summary>
		public EntityCollection<T> CreateFromDataTable<T>(DataTable table)
		{
			EntityCollection<T> list = new EntityCollection<T>(null, null);
			EntityInfoStruct eis = EntityFactory.GenerateInfoStruct(typeof(T));

			foreach (DataRow row in table.Rows)
			{
				T obj = Activator.CreateInstance < T >();
				object value = null;
				for (int i = 0; i < row.ItemArray.Length; i++)
				{
					value = row.ItemArray[i];
					if (value is DBNull)
					{
						continue;
					}
						
					string sCol = table.Columns[i].ColumnName;
					ColumnTuple ct = null;
					foreach (ColumnTuple c in eis._allColumns)
					{
						if (string.Compare(c.ColumnName, sCol) == 0)
						{
							ct = c;
							break;
						}
					}

					if (ct != null)
					{
						// Values are converted through their string form; for example, a decimal
						// cell 12.50 becomes the text 12.50, and Decimal.Parse turns it back into
						// 12.50m. Property types not listed here, such as long or Guid, receive
						// the string itself.
						Type t = (ct.MemberInfo as PropertyInfo).PropertyType;
						if (t == typeof(int))
						{
							value = Int32.Parse(value.ToString());
						}
						else if (t == typeof(bool))
						{
							value = Boolean.Parse(value.ToString());
						}
						else if (t == typeof(short))
						{
							value = Int16.Parse(value.ToString());
						}
						else if (t == typeof(decimal))
						{
							value = Decimal.Parse(value.ToString());
						}
						else if (t == typeof(DateTime))
						{
							value = DateTime.Parse(value.ToString());
						}
						else if (t == typeof(byte))
						{
							value = Byte.Parse(value.ToString());
						}
						else if (t.IsEnum)
						{
							// Enum.ToObject needs an integral cell value. For example, 2 yields
							// the enum value 2 even if no member defines it.
							value = Enum.ToObject(t, value);			
						}
						else
						{
							value = value.ToString();
						}

						// NonPublic in the binding flags lets non-public setters receive the value
						// too.
						typeof(T).InvokeMember(ct.MemberInfo.Name,
							BindingFlags.Instance |
							BindingFlags.Public |
							BindingFlags.NonPublic | 
							BindingFlags.SetProperty, null, obj, new object [] {value});
					}
				}
				list.Add(obj);
			}
			return list;
		}

        public object ExecuteSQLScalarQuery(string sqlStatement, SPParamTuple[] paramaters)
		{
			return null;
		}
        public List<T> ExecuteSQLQuerySelect<T>(string sqlStatement, SPParamTuple[] paramaters)
		{
			throw new NotImplementedException("I haven't bothered to write this yet?");
		}
        public List<T> ExecuteStoredProcSelect<T>(string storedProcName, SPParamTuple[] paramaters)
		{
			return null;
		}
		private static void FillDbTypeList()
		{
			// The table is populated only while it is empty, so later calls return immediately.
			// ToSqlDbType reads only the SqlDbType of each entry.
			if (_DbTypeList.Count < 1)
			{
				DbTypeMapEntry entry = new DbTypeMapEntry(typeof(Boolean),   DbType.Boolean,           SqlDbType.Bit);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Byte),      DbType.Double,            SqlDbType.TinyInt);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Byte[]),    DbType.Binary,            SqlDbType.Image);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(DateTime),  DbType.DateTime,          SqlDbType.DateTime);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Decimal),   DbType.Decimal,           SqlDbType.Decimal);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Double),    DbType.Double,            SqlDbType.Float);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Guid),      DbType.Guid,              SqlDbType.UniqueIdentifier);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Int16),     DbType.Int16,             SqlDbType.SmallInt);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Int32),     DbType.Int32,             SqlDbType.Int);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Int64),     DbType.Int64,             SqlDbType.BigInt);
				_DbTypeList.Add(entry);
				entry = new DbTypeMapEntry(typeof(Object),    DbType.Object,            SqlDbType.Variant);
				_DbTypeList.Add(entry);
				// Strings map to VarChar, so their parameters are typed as non-Unicode.
				entry = new DbTypeMapEntry(typeof(String),    DbType.String,            SqlDbType.VarChar);
				_DbTypeList.Add(entry);
			}
		}

		public static SqlDbType ToSqlDbType(Type type)
		{
			return Find(type).SqlDbType;
		}

		/// <summary>
		/// Searches linearly for an exact Type match. retVal is an object so that null can mean no
		/// match, and an unmatched type throws ApplicationException. For example, typeof(int)
		/// returns the Int32 entry, while typeof(long?) throws.
		/// </summary>
		private static DbTypeMapEntry Find(Type type)
		{
			FillDbTypeList();
			object retVal = null;
			for (int i=0;i<_DbTypeList.Count;i++)
			{
				DbTypeMapEntry entry = (DbTypeMapEntry)_DbTypeList[i];
				if (entry.Type == type) 
				{
					retVal = entry;
					break;
				}
			}

			if (retVal == null)
			{
				throw new ApplicationException("Referenced an unsupported Type");
			}
			return (DbTypeMapEntry)retVal;
		}

		public List<T> ExecuteSQLQuerySelect<T>(string SQLStatementName)
		{
			throw new NotImplementedException();
		}

		public bool IsTransactionOpened()
		{
			throw new NotImplementedException();
		}

		public bool EntityExists<T>(object[] keyValues) where T : IPersistData
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Nothing is held here, since the SQL-backed members dispose their own connections and
		/// adapters.
		/// </summary>
		public void Dispose()
		{
		}

		public bool WriteAuditLog(int eType, string line1, string line2, bool boldLine2)
		{
			throw new NotImplementedException();
		}

		public void UpdateEntityIdentity(object entity)
		{
			throw new NotImplementedException();
		}

		public void UpdateStalenessFlag(IPersistData dataObject)
		{
			throw new NotImplementedException();
		}
		public List<R> ExecuteStoredProcSelect<R, I>(I input)
		{
			throw new NotImplementedException();
		}
		public R ExecuteStoredProc<R, I>(I input)
		{
			throw new NotImplementedException();
		}
	}
}
