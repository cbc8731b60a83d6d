/*
 * Base for classes that wrap one database row found by primary key. The constructor loads the
 * whole row into memory once, and getters read from that copy. SetColumnData writes the database
 * first, then the in-memory row, then an encrypted copy of the value into an INI-style backup
 * file. Subclasses supply the table, key column, backup file and section names. When those backup
 * names throw NotImplementedException, the backup step is silently skipped.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace DrataLin.DataAccess
{
	internal abstract class TableRowBase
	{
		#region Fields

		private readonly int _id;
		protected DataRow dataRow;

		#endregion

		#region Properties

		public int Id
		{
			get
			{
				return _id;
			}
		}

		public abstract string BackupFilePath { get; }
		protected abstract string TableName { get; }
		protected abstract string PrimaryKeyName { get; }

		protected abstract string BackupSectionName { get; }

		#endregion

		#region Constructor

		/// <summary>
		/// GetAllRowData calls the abstract TableName and PrimaryKeyName before any derived
		/// constructor body runs, so overrides must return their values without relying on
		/// derived-class state.
		/// </summary>
		protected TableRowBase(int id)
		{
			_id = id;
			GetAllRowData();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// DBNull maps to valueIfDbNull, and any other value is unboxed to T. T must therefore
		/// match the column's stored type, for example int? for an int column.
		/// </summary>
		public static T GetColumnData<T>(DataRow dataRow, string columnName, T valueIfDbNull)
		{
			return dataRow[columnName] == DBNull.Value ? valueIfDbNull : (T)dataRow[columnName];
		}

		public void BackupAllColumns()
		{
			foreach (DataColumn column in dataRow.Table.Columns)
				BackupColumn(column.ColumnName, dataRow[column]);
		}
		#endregion

		#region Protected Methods

		protected void SetColumnData(string columnName, object data)
		{
			if (data == null)
				data = DBNull.Value;

			// Dates are clamped to the SQL Server datetime range, 1753-01-01 through 9999-12-31
			// 23:59:59.997, so DateTime.MinValue is stored as 1753-01-01.
			if (data is DateTime)
			{
				var timestamp = (DateTime)data;
				if (timestamp < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
					timestamp = System.Data.SqlTypes.SqlDateTime.MinValue.Value;

				if (timestamp > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
					timestamp = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;

				data = timestamp;
			}

			using (var cn = DataAccessLayer.GetDbConnection())
			{
				var cmd = DataAccessLayer.GetDbCommand("UPDATE " + TableName + " SET " + columnName + " = @Data WHERE " + PrimaryKeyName + " = @id", cn);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@Data", data);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@id", _id);
				cn.Open();
				cmd.ExecuteNonQuery();
				cn.Close();
			}

			// Update in-memory object so that we don't have to query it again
			dataRow[columnName] = data;

			// Write backup file so we can restore it if the database becomes corrupt
			BackupColumn(columnName, data);
		}

		protected T GetColumnData<T>(string columnName, T valueIfDbNull)
		{
			return GetColumnData(dataRow, columnName, valueIfDbNull);
		}
		#endregion

		#region Private Methods

		[DllImport("kernel32.dll")]
		private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

		private static string EncryptStringAes(string message, string passphrase)
		{
			// The MD5 of the passphrase gives a 16-byte key, which makes this AES-128. It uses the
			// provider's default CBC mode and PKCS7 padding, with a new random IV on each call.
			var aes = new AesCryptoServiceProvider { Key = GetMd5Hash(GetUtf8Bytes(passphrase)) };

			var inputBytes = GetUtf8Bytes(message);
			byte[] outputBytes;
			try
			{
				var encryptedBytes = aes.CreateEncryptor().TransformFinalBlock(inputBytes, 0, inputBytes.Length);
				// The output is the 16-byte IV followed by the ciphertext. For example, a 5-byte
				// message pads to one 16-byte block, giving 32 bytes and 44 Base64 characters.
				outputBytes = new byte[aes.IV.Length + encryptedBytes.Length];
				Array.Copy(aes.IV, 0, outputBytes, 0, aes.IV.Length);
				Array.Copy(encryptedBytes, 0, outputBytes, aes.IV.Length, encryptedBytes.Length);
			}
			finally
			{
				aes.Clear();
			}

			return Convert.ToBase64String(outputBytes);
		}

		private static byte[] GetMd5Hash(byte[] buffer)
		{
			var md5Provider = new MD5CryptoServiceProvider();
			try
			{
				return md5Provider.ComputeHash(buffer);
			}
			finally
			{
				md5Provider.Clear();
			}
		}

		private static byte[] GetUtf8Bytes(string s)
		{
			var encoding = new UTF8Encoding();
			return encoding.GetBytes(s);
		}

		private void GetAllRowData()
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT * FROM " + TableName + " WHERE " + PrimaryKeyName + " = @id"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@id", _id);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);
					// Throws if no row has this id, because Rows[0] is read without a check.
					dataRow = dataSet.Tables[0].Rows[0];
				}
			}
		}

		private void BackupColumn(string columnName, object data)
		{
			try
			{
				string valueString;
				// Invariant culture keeps numbers culture-neutral, so 1.5 is written as 1.5 rather
				// than 1,5. DBNull is also IConvertible and becomes an empty string.
				if (data is IConvertible)
					valueString = ((IConvertible)data).ToString(CultureInfo.InvariantCulture);
				else
					valueString = data.ToString();

				// Only NotImplementedException is swallowed, and that is what BackupSectionName or
				// BackupFilePath throw in subclasses that have no backup file. Any other failure
				// propagates to the setter after the database and the in-memory row have already
				// been updated.
				WritePrivateProfileString(BackupSectionName, columnName, EncryptStringAes(valueString, "PatientBackup"), BackupFilePath);
			}
			catch (NotImplementedException)
			{
			}
		}
		#endregion
	}
}
