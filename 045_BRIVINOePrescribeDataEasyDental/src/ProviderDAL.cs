/*
 * Reads provider records from RscProv_dat, either as ProviderListItem rows or as a full Provider
 * with license and DEA details. GetList and GetFilteredList both pass SQL text to GetListItems,
 * which runs it and converts each row through GetProviderListItemFromReader. The overloads that
 * take site ids delegate to the versions without them. Get loads one provider by RscId through
 * GetProviderFromReader, and GetCount returns a scalar count. Values placed inside quoted literals
 * pass through EscapeQuotes. Every query needs the connection assigned by EasyDentalDAL.Connect to
 * be open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.EasyDental
{
	/// <summary>
	/// ProviderDAL implements the IProviderDAL interface
	/// </summary>
	class ProviderDAL : TableDAL, IProviderDAL
	{
		// Provider SQL 
		private const string CountStr = "SELECT count(*) FROM RscProv_dat r WHERE (r.type = 1 OR r.type = 2 OR r.type = 6) AND r.inactive = 0";
		/// <summary>
		/// Only rows with Type 1, 2 or 6 are matched. The select order matches ordinals 0 to 15 in
		/// GetProviderFromReader.
		/// </summary>
		private const string GetStr = "SELECT p.Title, p.Last, p.First, p.Suffix, p.EMail, p.NatInsPlanID, p.DrugId, p.StateId, p.DeaExpDate, p.StateLicState, p.StateLicExpDate, p.DeaSchedule2, p.DeaSchedule3, p.DeaSchedule4, p.DeaSchedule5, p.RscId " +
			"FROM RscProv_dat p " +
			"WHERE  (p.Type = 1 OR p.Type = 2 OR p.Type = 6) AND p.RscId = '{0}'";
		/// <summary>
		/// The left outer join keeps providers with no erxuserBase_dat row, whose u.Enabled comes
		/// back NULL. This string is not passed through String.Format, so its braces stay literal.
		/// </summary>
		private const string GetListStr = "SELECT p.RscId, p.Last, p.First, p.Initial, p.Title, p.Type, u.Enabled " +
			"FROM {oj RscProv_dat p LEFT OUTER JOIN erxuserBase_dat u ON p.rscid = u.urscid} " +
			"WHERE (p.Type = 1  OR p.Type = 2 OR p.Type = 6)";
		/// <summary>
		/// Placeholders {0} and {1} receive the literal braces of the ODBC outer-join escape, since
		/// raw braces would be read as format placeholders. Placeholders {2} and {3} take the
		/// quote-escaped filters.
		/// </summary>
		private const string GetFilteredListStr = "SELECT p.RscId, p.Last, p.First, p.Initial, p.Title, p.Type, u.Enabled, p.Suffix " +
			"FROM {0} oj RscProv_dat p LEFT OUTER JOIN erxuserBase_dat u ON p.rscid = u.urscid {1} " +
			"WHERE (p.Type = 1 OR p.Type = 2 OR p.Type = 6) and (p.RscId = '{2}' OR p.Last = '{3}')";

		public List<ProviderListItem> GetList()
		{
			List<ProviderListItem> providerList;
			providerList = new List<ProviderListItem>();
			// Returns whatever GetListItems returns, which is null when the connection is closed.
			providerList = GetListItems(GetListStr);
			return providerList;
		}

		public List<ProviderListItem> GetList(string localSiteId1, string localSiteId2)
		{
			return this.GetList();
		}

		/// <summary>
		/// Get a filtered list of providers from Easy Dental.  A provider matches when its id equals the id filter
		/// or its last name equals the name filter.
		/// </summary>
		/// <param name="idFilter">string</param>
		/// <param name="nameFilter">string</param>
		/// <returns>List of ProviderListItem</returns>
		public List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter)
		{
			List<ProviderListItem> providerList;
			providerList = new List<ProviderListItem>();
			// Both filters match by SQL equality with no wildcards. A quote is doubled, so O'Brien
			// becomes O''Brien and the literal stays closed.
			providerList = GetListItems(String.Format(GetFilteredListStr, "{", "}", EscapeQuotes(idFilter), EscapeQuotes(nameFilter)));

			return providerList;
		}

		public List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter, string localSiteId1, string localSiteId2)
		{
			return this.GetFilteredList(idFilter, nameFilter);
		}
       /// <summary>
       /// Get Provider Detail
       /// </summary>
       /// <param name="localProviderId1">Local Provider Id</param>
       /// <param name="localProviderId2">Local Provider Id</param>
       /// <returns>Provider</returns>
       public Provider Get(string localProviderId1, string localProviderId2)
       {
           Provider provider = null;
		   TraceLog.LogInformation("ProviderDAL.Get Begin");
		   if (this.deConnection.State == System.Data.ConnectionState.Open)
		   {
			   using (OdbcCommand deCommand = deConnection.CreateCommand())
			   {
				   // RscId is compared as a quoted literal. When several rows match, only the
				   // first one is used.
				   deCommand.CommandText = string.Format(GetStr, EscapeQuotes(localProviderId1));
				   deCommand.CommandType = CommandType.Text;
				   Encrypt(deCommand);
				   using (OdbcDataReader reader = deCommand.ExecuteReader())
				   {
					   if (reader.Read())
					   {
						   provider = GetProviderFromReader(reader);
						   // LocalProviderId1 keeps the caller's untrimmed argument, while
						   // DisplayId comes from the trimmed RscId column.
						   provider.LocalProviderId1 = localProviderId1;
						   provider.LocalProviderId2 = "";
					   }
					   reader.Close();
				   }
			   }
		   }
		   else
		   {
			   TraceLog.LogError("ProviderDAL.Get: Connection is not open.");
			   provider = null;
		   }
           return provider;
       }

       /// <summary>
       /// Get count of active providers for a given site
       /// </summary>
       /// <param name="localSiteId1">Local Site Id</param>
       /// <param name="localSiteId2">Local Site Id</param>
       /// <returns>int</returns>
		public int GetCount(string localSiteId1, string localSiteId2)
		{
			// Stays -1 when the connection is closed.
			int userCount = -1;

			OdbcParameter[] Params = new OdbcParameter[1];

			TraceLog.LogInformation("Provider.GetTotalUserCountBySite Begin");

			// Convert.ToInt32 runs before the connection check, so a non-numeric localSiteId1
			// throws FormatException, and a null one converts to 0.
			Params[0] = new OdbcParameter("@uRscId", Convert.ToInt32(localSiteId1));
			if (this.deConnection.State == System.Data.ConnectionState.Open)
			{
				using (OdbcCommand deCommand = deConnection.CreateCommand())
				{
					// Count the number of users
					deCommand.CommandText = "select count(*) from RscProv_dat r where r.type = 1 and r.inactive = 0";
					deCommand.CommandType = CommandType.Text;
					Encrypt(deCommand);

					// The query counts only rows with Type 1 and inactive = 0. The (int) cast
					// unboxes, so the driver must return the count as Int32.
					userCount = (int)deCommand.ExecuteScalar();
				}
			}
			else
			{
				TraceLog.LogError("Provider.GetTotalUserCountBySite: Connection is not open.");
			}

			return userCount;
		}

		/// <summary>
		/// Get a List of Provider List Items
		/// </summary>
		/// <param name="sqlText">string</param>
		/// <returns>List of ProviderListItem</returns>
		private List<ProviderListItem> GetListItems(string sqlText)
		{
			List<ProviderListItem> providerList = new List<ProviderListItem>();
           
			TraceLog.LogInformation("ProviderDAL.GetListItems Begin");
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (OdbcCommand deCommand = deConnection.CreateCommand())
                {
					deCommand.CommandText = sqlText;
                    deCommand.CommandType = CommandType.Text;
					Encrypt(deCommand);
					using (OdbcDataReader reader = deCommand.ExecuteReader())
					{
						while (reader.Read())
						{
							providerList.Add(GetProviderListItemFromReader(reader));
						}
						reader.Close();
					}
                }
            }
            else
            {
				TraceLog.LogError("ProviderDAL.GetListItems: Connection is not open.");
                // A closed connection yields null, whereas an open connection with no matching
                // rows yields an empty list.
                providerList = null;
            }
           
			TraceLog.LogInformation("ProviderDAL.GetListItems End");

            return providerList;
		}

		/// <summary>
		/// Reads the result set into the provided ProviderDAL object.
		/// </summary>
		/// <param name="reader">OdbcDataReader</param>
		/// <returns>ProviderListItem</returns>
		private ProviderListItem GetProviderListItemFromReader(OdbcDataReader reader)
		{
			ProviderListItem myProvider = new ProviderListItem();

			int type = -1;

            // p.RscId
            if (!reader.IsDBNull(0))
            {
				string temp = reader.GetString(0);
				myProvider.LocalProviderId1 = temp.Trim();
				// DisplayId mirrors the trimmed RscId.
				myProvider.DisplayId = myProvider.LocalProviderId1;
            }
			// p.Last
			if (!reader.IsDBNull(1))
			{
				myProvider.LastName = reader.GetString(1).Trim();
			}
			// p.First
			if (!reader.IsDBNull(2))
			{
				myProvider.FirstName = reader.GetString(2).Trim();
			}
			// p.Initial
			if (!reader.IsDBNull(3))
			{
				myProvider.MiddleName = reader.GetString(3).Trim();
			}
			// p.Title
			if (!reader.IsDBNull(4))
			{
				myProvider.Title = reader.GetString(4).Trim();

				// keep the title length to 10 chars
				if (myProvider.Title.Length > 10)
				{
					// The title is truncated to its first 10 characters. For example,
					// "Orthodontist" (12 characters) becomes "Orthodonti".
					myProvider.Title = myProvider.Title.Substring(0, 10);
				}
			}

			type = -1;
			// Type Field
			if (!reader.IsDBNull(5))
			{
				type = reader.GetInt16(5);
			}

			// Type 2 or 6 marks the provider as staff. Type 1 and a NULL type (left at -1) leave
			// Staff at its default.
			if (type == 2 || type == 6)
			{
				myProvider.Staff = true;
			}

			// u.Enabled
			if (!reader.IsDBNull(6)) 
			{
				// Enabled is tri-state: nonzero gives true and zero gives false. NULL, produced
				// when the outer join finds no user row, gives null.
				int isEnabled = reader.GetInt32(6);
				myProvider.Enabled = isEnabled != 0;
			}
			else 
			{
				myProvider.Enabled = null;
			}

            myProvider.LocalProviderId2 = "";
            myProvider.SiteName = "";


            myProvider.SetFullNameFormat("{2}, {0} {1} - {3}");
			return myProvider;
		}


		/// <summary>
		/// Reads the result set into the provided Provider object.
		/// </summary>
		/// <param name="reader">OdbcDataReader</param>
		/// <returns>Provider</returns>
		private Provider GetProviderFromReader(OdbcDataReader reader)
		{
			// Any failure while reading columns is logged and rethrown to Get's caller.
			try 
			{
				Provider myProvider = new Provider();
				// p.Title
				if (!reader.IsDBNull(0))
				{
					myProvider.Title = reader.GetString(0).Trim();
					// keep the title length to 10 chars
					if (myProvider.Title.Length > 10)
					{
						myProvider.Title = myProvider.Title.Substring(0, 10);
					}
				}
				// p.Last
				if (!reader.IsDBNull(1))
				{
					myProvider.LastName = reader.GetString(1).Trim();
				}
				// p.First
				if (!reader.IsDBNull(2))
				{
					myProvider.FirstName = reader.GetString(2).Trim();
				}
				// p.Suffix
				if (!reader.IsDBNull(3))
				{
					myProvider.Suffix = reader.GetString(3).Trim();
				}
				// p.EMail
				if (!reader.IsDBNull(4))
				{
					myProvider.Email = reader.GetString(4).Trim();
				}
				// p.NatInsPlanID
				if (!reader.IsDBNull(5))
				{
					myProvider.Npi = reader.GetString(5).Trim();
				}
				// p.DrugId
				if (!reader.IsDBNull(6))
				{
					myProvider.Dea = reader.GetString(6).Trim();
				}
				// p.StateId
				if (!reader.IsDBNull(7)) 
				{
					myProvider.StateLicenseNumber = reader.GetString(7).Trim();
				}
				// p.DeaExpDate
				if (!reader.IsDBNull(8))
				{
					myProvider.DeaExpireDate = GetMinimizedDate(reader.GetDateTime(8));
				}
				// p.StateLicState
				if (!reader.IsDBNull(9))
				{
					myProvider.IssuingState = reader.GetString(9).Trim();
				}
				// p.StateLicExpDate
				if (!reader.IsDBNull(10))
				{
					myProvider.StateLicenseExpireDate = GetMinimizedDate(reader.GetDateTime(10));
				}
				// p.DeaScheduele2
				if (!reader.IsDBNull(11))
				{
					// The DEA schedule columns are integer flags, and any nonzero value counts as
					// true.
					myProvider.DeaSchedule2 = reader.GetInt32(11) != 0;
				}
				// p.DeaScheduele3
				if (!reader.IsDBNull(12))
				{
					myProvider.DeaSchedule3 = reader.GetInt32(12) != 0;
				}
				// p.DeaScheduele4
				if (!reader.IsDBNull(13))
				{
					myProvider.DeaSchedule4 = reader.GetInt32(13) != 0;
				}
				// p.DeaScheduele5
				if (!reader.IsDBNull(14))
				{
					myProvider.DeaSchedule5 = reader.GetInt32(14) != 0;
				}
				// p.RscId
				if (!reader.IsDBNull(15))
				{
					myProvider.DisplayId = reader.GetString(15).Trim();
				}
				// SpecialtyCd is set to "US" for every provider, whatever the row holds.
				myProvider.SpecialtyCd = "US";
				return myProvider;
			}
			catch (Exception ex) 
			{
				TraceLog.LogError("Exception thrown while reading provider");
				throw ex;
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can be placed inside a quoted SQL literal.
		/// </summary>
		/// <param name="value">string</param>
		/// <returns>string</returns>
		private static string EscapeQuotes(string value)
		{
			// Null passes through unchanged. For example, O'Neil becomes O''Neil, which SQL reads
			// back as a single quote inside the literal.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
