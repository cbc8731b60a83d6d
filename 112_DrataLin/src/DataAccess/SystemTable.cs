/*
 * Reads and writes settings in the System table, which this code treats as a single row. Each
 * property passes a literal column name to GetColumnData or SetColumnData. Each call opens its own
 * connection or adapter, so nothing is cached between reads. Date properties are stored as UTC and
 * returned as local time.
 */
using System;
using System.Data;

namespace DrataLin.DataAccess
{
	internal static class SystemTable
	{
		#region Column Accessors

		public static int SchemaMajorVersion
		{
			get
			{
				return (int)GetColumnData("SchemaMajorVersion");
			}
			set
			{
				SetColumnData("SchemaMajorVersion", value);
			}
		}

		public static int SchemaMinorVersion
		{
			get
			{
				return (int)GetColumnData("SchemaMinorVersion");
			}
			set
			{
				SetColumnData("SchemaMinorVersion", value);
			}
		}

		public static DateTime LastBackupDate
		{
			get
			{
				// The value taken from the data set has Unspecified kind, which ToLocalTime treats
				// as UTC. With a local zone of UTC+2, a stored 08:00 comes back as 10:00.
				return ((DateTime)GetColumnData("LastBackupDate")).ToLocalTime();
			}
			set
			{
				SetColumnData("LastBackupDate", value.ToUniversalTime());
			}
		}

		public static DateTime LastPackDate
		{
			get
			{
				return ((DateTime)GetColumnData("LastPackDate")).ToLocalTime();
			}
		}

		public static string CustomerIdentifier
		{
			get
			{
				return (string)GetColumnData("CustomerIdentifier");
			}
			set
			{
				SetColumnData("CustomerIdentifier", value);
			}
		}

		public static string Guid
		{
			get
			{
				return (string)GetColumnData("Guid");
			}
			set
			{
				SetColumnData("Guid", value);
			}
		}

		public static string MachineIdentifier
		{
			get
			{
				return (string)GetColumnData("MachineIdentifier");
			}
			set
			{
				SetColumnData("MachineIdentifier", value);
			}
		}

		public static DateTime LastMachineIdentifierCheck
		{
			get
			{
				return ((DateTime)GetColumnData("LastMachineIdentifierCheck")).ToLocalTime();
			}
			set
			{
				SetColumnData("LastMachineIdentifierCheck", value.ToUniversalTime());
			}
		}

		public static string ExamAcquisitionKey
		{
			get
			{
				return (string)GetColumnData("ExamAcquisitionKey");
			}
			set
			{
				SetColumnData("ExamAcquisitionKey", value);
			}
		}

		public static string ThirdPartySensorKey
		{
			get
			{
				return (string)GetColumnData("ThirdPartySensorKey");
			}
			set
			{
				SetColumnData("ThirdPartySensorKey", value);
			}
		}

		public static string NetworkKey
		{
			get
			{
				return (string)GetColumnData("NetworkKey");
			}
			set
			{
				SetColumnData("NetworkKey", value);
			}
		}
		#endregion

		/// <summary>
		/// The UPDATE has no WHERE clause, so it writes the value into every row of System.
		/// columnName becomes part of the statement text rather than a parameter, so it must be a
		/// real column name; the accessors above pass only literals.
		/// </summary>
		private static void SetColumnData(string columnName, object data)
		{
			using (var cn = DataAccessLayer.GetDbConnection())
			{
				var cmd = DataAccessLayer.GetDbCommand("UPDATE System SET " + columnName + " = @Data", cn);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@Data", data);
				cn.Open();
				cmd.ExecuteNonQuery();
				cn.Close();
			}
		}

		private static object GetColumnData(string columnName)
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter(string.Format("SELECT {0} FROM System", columnName)))
			using (var dataSet = new DataSet())
			{
				adapter.Fill(dataSet);
				// Only the first row is read, and an empty System table makes Rows[0] throw.
				object columnData = dataSet.Tables[0].Rows[0][columnName];

				// DBNull becomes null, so the string accessors return null for a NULL column,
				// while the int and DateTime accessors throw when they unbox it.
				return columnData is DBNull ? null : columnData;
			}
		}
	}
}
