/*
 * Static helpers shared by the interop classes: they map patient GUIDs to ids, status and
 * guarantor, check ids against database tables, read settings from the registry and copy strings
 * into native buffers. Each database check opens its own connection and runs one parameterized
 * command, with positional ? markers bound in the order they appear. It reads at most one row,
 * then closes the connection. Database errors are caught and logged. The method then returns its
 * starting value, 0 or false; ValidateProvStatus instead returns 1.
 */
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Rallato.Common.Referral;
using Rallato.Persist.Core;
using Rallato.PORep.FamilyFile;
using Rallato.Shared.Nondb;
using Microsoft.Win32;
using System;
using System.Data;
using System.Runtime.InteropServices;

namespace ValtaNix
{
	internal class HelperStuff
	{
		private string _PelneroExePath;

		private HelperStuff()
		{
		}

		/// <summary>
		/// Returns 0 for a blank GUID, an unknown patient or any exception, so callers treat 0 as
		/// no patient.
		/// </summary>
		internal static int ConvertGuidToPatId(string GUID)
		{
			int result = 0;
			try
			{
				if (!string.IsNullOrWhiteSpace(GUID))
				{
					SmallPatientRecord patient = ConvertGuidToPat(GUID);
					if (patient != null)
					{
						result = patient.PatientId;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error getting pelnero patient id from GUID : " + ex.Message);
			}
			return result;
		}

		internal static SmallPatientRecord ConvertGuidToPat(string GUID)
		{
			return SmallPatientRecord.LoadByGUID(GUID);
		}

		internal static int GetPatientStatus(string GUID)
		{
			int result = 0;
			try
			{
				// A blank GUID returns 0 without any lookup.
				if (!string.IsNullOrWhiteSpace(GUID))
				{
					SmallPatientRecord patient = ConvertGuidToPat(GUID);
					if (patient != null)
					{
						int status = 0;
						// Returns 1 only for an archived patient (status D) and 0 for any other status or when the
						// patient is not found.
						status = ((patient.Status != EPatientStatus.Archived) ? status : 1);
						result = status;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error getting pelnero patient id from GUID : " + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Same lookup as ConvertGuidToPatId but returns the patient's guarantor id; 0 when blank,
		/// not found or failing.
		/// </summary>
		internal static int GetGuaridFromPatGUID(string GUID)
		{
			int result = 0;
			try
			{
				if (!string.IsNullOrWhiteSpace(GUID))
				{
					SmallPatientRecord patient = SmallPatientRecord.LoadByGUID(GUID);
					if (patient != null)
					{
						result = patient.GuarantorId;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error getting pelnero patient id from GUID : " + ex.Message);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool ValidateClientCreditals(string connectionString)
		{
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool ValidateUserRightsToProc(string procname, string username)
		{
			bool result = false;
			try
			{
				Connection connection = new Manager().CreateConnection();
				connection.Open();
				IDbCommand cmd = connection.CreateCommand();
				// Grants count only with exe 'g' or 'y'. The check passes only when exactly one
				// row matches, so zero or several give false.
				cmd.CommandText = "SELECT COUNT(*) FROM admin.systabauth WHERE exe IN ( 'g','y') AND grantee = ? AND tbl = ?";
				IDbDataParameter parameter = null;
				parameter = cmd.CreateParameter();
				parameter.Value = username;
				cmd.Parameters.Add(parameter);
				parameter = cmd.CreateParameter();
				parameter.Value = procname;
				cmd.Parameters.Add(parameter);
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					result = ((int)reader[0] == 1);
				}
				reader.Close();
				connection.Close();
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occured validating user({0}) rights to procedure {1} : {2}\n{3}", username, procname, ex.Message, ex.StackTrace);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool ValidatResource(string rscid, int rsctype)
		{
			bool result = false;
			try
			{
				Connection connection = new Manager().CreateConnection();
				connection.Open();
				IDbCommand cmd = connection.CreateCommand();
				// Parameters are bound rsctype first, then rscid, matching the marker order; the
				// count must be exactly 1.
				cmd.CommandText = "select count(*) from admin.rsc where rsctype = ? and rscid = ?";
				IDbDataParameter parameter = null;
				parameter = cmd.CreateParameter();
				parameter.Value = rsctype;
				cmd.Parameters.Add(parameter);
				parameter = cmd.CreateParameter();
				parameter.Value = rscid;
				cmd.Parameters.Add(parameter);
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					result = ((int)reader[0] == 1);
				}
				reader.Close();
				connection.Close();
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occured validating resource record: {0}\n{1}", ex.Message, ex.StackTrace);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool ValidateProviderId(string provid)
		{
			// Providers are checked as resource type 1.
			return ValidatResource(provid, 1);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool ValidateDefRecord(int type, int id)
		{
			bool result = false;
			try
			{
				Connection connection = new Manager().CreateConnection();
				connection.Open();
				IDbCommand cmd = connection.CreateCommand();
				// Passes only when exactly one definition row matches both type and id.
				cmd.CommandText = "select count(*) from admin.fulldef where deftype = ? and defid = ?";
				IDbDataParameter parameter = null;
				parameter = cmd.CreateParameter();
				parameter.Value = type;
				cmd.Parameters.Add(parameter);
				parameter = cmd.CreateParameter();
				parameter.Value = id;
				cmd.Parameters.Add(parameter);
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					result = ((int)reader[0] == 1);
				}
				reader.Close();
				connection.Close();
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occured validating def record: {0}\n{1}", ex.Message, ex.StackTrace);
			}
			return result;
		}

		internal static int ValidateProvStatus(string rscid)
		{
			int result = 0;
			IDataReader reader = null;
			int matched = -1;
			int status = -1;
			bool statusFlag = false;
			try
			{
				Connection connection = new Manager().CreateConnection();
				connection.Open();
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandText = "CALL admin.validate_provider(?)";
				IDbDataParameter parameter = null;
				parameter = cmd.CreateParameter();
				parameter.Value = rscid;
				cmd.Parameters.Add(parameter);
				reader = cmd.ExecuteReader();
				// Only the first row whose first column is 1 is used; its status and flag are kept
				// and reading stops there.
				while (reader.Read())
				{
					matched = ((reader.GetInt16(0) == 1) ? 1 : 0);
					if (matched != 0)
					{
						status = reader.GetInt16(1);
						statusFlag = reader.GetBoolean(2);
						break;
					}
				}
				reader.Close();
				connection.Close();
				// No matching row gives 1. Status 0 or 1 gives 3 when the flag is set and 0
				// otherwise, and any other status gives 2. For example a row (1, 1, false) gives
				// 0, (1, 1, true) gives 3, and (1, 5, false) gives 2.
				result = ((matched == 1) ? status switch
				{
					0 => statusFlag ? 3 : 0,
					1 => statusFlag ? 3 : 0,
					_ => 2,
				} : 1);
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occured validating resource record: {0}\n{1}", ex.Message, ex.StackTrace);
				// An error yields 1, the same as no match.
				result = 1;
			}
			return result;
		}

		internal static int ValidateEmployerId(string empid)
		{
			int result = 0;
			try
			{
				Connection connection = new Manager().CreateConnection();
				connection.Open();
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandText = "select empid from admin.Employer where empid = ?";
				IDbDataParameter parameter = null;
				parameter = cmd.CreateParameter();
				parameter.Value = empid;
				cmd.Parameters.Add(parameter);
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					// The found empid is parsed as an int, so a non-numeric id throws and the
					// catch returns 0; an absent one also returns 0.
					result = int.Parse(reader[0].ToString());
				}
				reader.Close();
				connection.Close();
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occured validating def record: {0}\n{1}", ex.Message, ex.StackTrace);
			}
			return result;
		}

		internal static int ConvertReferralIdFromString(string idBuff, EReferralType refType)
		{
			int result = 0;
			try
			{
				// A non-numeric idBuff throws here, before any connection opens, and the method
				// returns 0. "42" returns 42 only if referral 42 exists with that type.
				int refId = int.Parse(idBuff);
				Connection connection = new Manager().CreateConnection();
				connection.Open();
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandText = "select refid from admin.referral where refid = ? and reftype = ?";
				IDbDataParameter parameter = null;
				parameter = cmd.CreateParameter();
				parameter.Value = refId;
				cmd.Parameters.Add(parameter);
				parameter = cmd.CreateParameter();
				parameter.Value = refType;
				cmd.Parameters.Add(parameter);
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					result = int.Parse(reader[0].ToString());
				}
				reader.Close();
				connection.Close();
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occured validating def record: {0}\n{1}", ex.Message, ex.StackTrace);
			}
			return result;
		}

		internal static int ConvertInsCarrierID(string idBuff, int insType)
		{
			int result = 0;
			try
			{
				// The id comes back only when a carrier with that id has the given insflag;
				// otherwise 0.
				int insId = int.Parse(idBuff);
				Connection connection = new Manager().CreateConnection();
				connection.Open();
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandText = "select insid from admin.inscarrier where insid = ? and insflag = ?";
				IDbDataParameter parameter = null;
				parameter = cmd.CreateParameter();
				parameter.Value = insId;
				cmd.Parameters.Add(parameter);
				parameter = cmd.CreateParameter();
				parameter.Value = insType;
				cmd.Parameters.Add(parameter);
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					result = int.Parse(reader[0].ToString());
				}
				reader.Close();
				connection.Close();
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occured validating def record: {0}\n{1}", ex.Message, ex.StackTrace);
			}
			return result;
		}

		internal static int ConvertRscIdToId(string RSCID)
		{
			int result = 0;
			try
			{
				Connection connection = new Manager().CreateConnection();
				connection.Open();
				IDbCommand cmd = connection.CreateCommand();
				// Accepts only resources whose rsctype is nonzero and below 3. The id is bound as
				// a non-Unicode string, and the found rscid is turned into an int by
				// ConvertProviderIdToInt.
				cmd.CommandText = "select rscid from admin.rsc where rscid = ? and rsctype != 0 and rsctype < 3";
				IDbDataParameter parameter = null;
				parameter = cmd.CreateParameter();
				parameter.DbType = System.Data.DbType.AnsiString;
				parameter.Value = RSCID;
				cmd.Parameters.Add(parameter);
				IDataReader reader = cmd.ExecuteReader();
				if (reader.Read())
				{
					result = ProviderEnumsExtensionHelper.ConvertProviderIdToInt(reader[0].ToString());
				}
				reader.Close();
				connection.Close();
			}
			catch (Exception ex)
			{
				Console.WriteLine("An error occured validating def record: {0}\n{1}", ex.Message, ex.StackTrace);
			}
			return result;
		}

		internal static string GetPelneroExePath()
		{
			// Falls back to the built-in folder when neither registry hive holds the value; that
			// default ends in a backslash so file names can be appended directly.
			return GetAppSettingsString("General", "ExePath", "C:\\Program Files\\Pelnero\\");
		}

		internal static object GetRegistryObject(RegistryKey HiveKey, string strSection, string strValue)
		{
			// The section name is appended to this base key, so "General" opens the General subkey
			// under it.
			string pelneroKeyPath = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\";
			try
			{
				using RegistryKey registryKey = HiveKey.OpenSubKey(pelneroKeyPath + strSection);
				// A missing subkey or value, or any registry exception, returns null so the caller
				// can try the next source.
				if (registryKey != null)
				{
					object value = registryKey.GetValue(strValue);
					if (value != null)
					{
						registryKey.Close();
						return value;
					}
					registryKey.Close();
				}
			}
			catch (Exception ex)
			{
				_ = ex.Message;
				return null;
			}
			return null;
		}

		internal static string GetAppSettingsString(string strSection, string strValue, string strDefault)
		{
			// Per-user settings win over machine-wide ones; the default is used only when both are
			// missing.
			object registryObject = GetRegistryObject(Registry.CurrentUser, strSection, strValue);
			if (registryObject != null)
			{
				return registryObject.ToString();
			}
			registryObject = GetRegistryObject(Registry.LocalMachine, strSection, strValue);
			if (registryObject != null)
			{
				return registryObject.ToString();
			}
			return strDefault;
		}

		internal unsafe static void PopulateLPSTRFromString(sbyte* szPopulateMe, int bufferSize, string copyForMe)
		{
			// The string is converted to ANSI in unmanaged memory, copied into the caller's buffer
			// of bufferSize bytes, then freed. A null or empty string writes only a terminator,
			// and only when bufferSize is positive.
			if (!string.IsNullOrEmpty(copyForMe))
			{
				IntPtr intPtr = Marshal.StringToHGlobalAnsi(copyForMe);
				Module1.strncpy_s(szPopulateMe, (uint)bufferSize, (sbyte*)(void*)intPtr, uint.MaxValue);
				Marshal.FreeHGlobal(intPtr);
			}
			else if (bufferSize > 0)
			{
				*szPopulateMe = 0;
			}
		}
	}
}
