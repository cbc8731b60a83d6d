/*
 * Reads provider records from admin.Rsc, joined with erxprovinfo and erxuser, over the ODBC
 * connection from TableDAL. Every query treats only resource types 1, 2 and 6 as providers. The
 * list methods build a command and pass it to GetListItems, which maps each row with
 * GetProviderListItemFromReader. Get maps a single row with GetProviderFromReader. Columns are
 * read by ordinal, so each SELECT and its reader method must keep the same column order, and the
 * overloads that take site ids ignore them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Common;


namespace BRIVINO.ePrescribe.Data.Pelnero
{
    
    internal class ProviderDAL : TableDAL, IProviderDAL
    {
        /// <summary>
        /// Unlike the list and get queries, the count also excludes inactive resources.
        /// </summary>
        private const string CountStr = "SELECT count(*) FROM admin.Rsc r WHERE (r.rsctype = 1 OR r.rsctype = 2 OR r.rsctype = 6) AND r.inactive = 0";
        private const string GetStr = "SELECT p.Title, p.LastName, p.FirstName, i.Suffix, i.EMail, i.FullNPI ,p.DrugId, p.StateId, i.DeaExpiration, i.StateLicenseState ,i.StateLicenseExpiration, i.DeaSchedule2, i.DeaSchedule3, i.DeaSchedule4, i.DeaSchedule5, p.RscId, p.id1, p.drugid FROM admin.Rsc p LEFT OUTER JOIN admin.erxprovinfo i ON p.RscId = i.ProviderId WHERE (p.RscType = 1 OR p.RscType = 2 OR p.RscType = 6) AND p.RscId = ?";
        /// <summary>
        /// Ordinals 0 to 7 here are what GetProviderListItemFromReader reads; GetFilteredListStr
        /// keeps the same column order so both can share that reader.
        /// </summary>
        private const string GetListStr = "SELECT p.RscId, p.Lastname, p.Firstname, p.mi, p.Title, p.rscType, u.Enabled, i.suffix FROM admin.Rsc p LEFT OUTER JOIN admin.erxprovinfo i ON p.rscid = i.providerid LEFT OUTER JOIN admin.erxuser u ON p.rscid = u.urscid WHERE (p.RscType = 1  OR p.RscType = 2 OR p.RscType = 6)";
        
        /// <summary>
        /// A row matches when either the id or the last name equals its filter exactly. A null
        /// filter is bound as DBNull, and comparing with NULL matches no row, so only the other
        /// filter applies.
        /// </summary>
        private const string GetFilteredListStr = "SELECT p.RscId, p.LastName, p.FirstName, p.mi, p.Title, p.RscType, u.Enabled, i.Suffix FROM admin.Rsc p LEFT OUTER JOIN admin.erxProvInfo i ON p.rscid = i.providerid LEFT OUTER JOIN admin.erxuser u ON p.rscid = u.urscid WHERE (p.RscType = 1  OR p.RscType = 2 OR p.RscType = 6) and (p.RscId = ? OR p.LastName = ?)";

        /// <summary>
        /// A closed connection yields an empty list; an open one yields whatever GetListItems
        /// returns for all provider-type resources.
        /// </summary>
        public List<ProviderListItem> GetList()
        {
            List<ProviderListItem> retVal = new List<ProviderListItem>();
           
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (OdbcCommand getListOdbcCommand = deConnection.CreateCommand())
                {
                    getListOdbcCommand.CommandText = GetListStr;
                    getListOdbcCommand.CommandType = System.Data.CommandType.Text;
                    retVal = GetListItems(getListOdbcCommand);
                }
            }

            return retVal;
        }

        public List<ProviderListItem> GetList(string localSiteId1, string localSiteId2)
        {
            return GetList();
        }

        /// <summary>
        /// This method does not check the connection itself; GetListItems does, and it returns null
        /// rather than an empty list when the connection is closed.
        /// </summary>
        public List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter)
        {
            List<ProviderListItem> retVal = new List<ProviderListItem>();
            

            using (OdbcCommand getFilteredListCommand = deConnection.CreateCommand())
            {
                getFilteredListCommand.CommandText = GetFilteredListStr;
                getFilteredListCommand.Parameters.Add(new OdbcParameter("provid", (object)idFilter ?? DBNull.Value));
                getFilteredListCommand.Parameters.Add(new OdbcParameter("name", (object)nameFilter ?? DBNull.Value));
                getFilteredListCommand.CommandType = System.Data.CommandType.Text;
                retVal = GetListItems(getFilteredListCommand);
            }
           
            return retVal;
        }
       

        public List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter, string localSiteId1, string localSiteId2)
        {
            return GetFilteredList(idFilter, nameFilter);
        }

        /// <summary>
        /// Only localProviderId1 is used, bound as the RscId; the second id is ignored. Returns
        /// null when no provider row matches or the connection is closed.
        /// </summary>
        public Data.Common.Provider Get(string localProviderId1, string localProviderId2)
        {
            Data.Common.Provider retVal = null;

            TraceLog.LogInformation("ProviderDAL.Get Begin");
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (OdbcCommand getOdbcCommand = deConnection.CreateCommand())
                {
                    getOdbcCommand.CommandText = GetStr;
                    getOdbcCommand.Parameters.Add(new OdbcParameter("rscid", (object)localProviderId1 ?? DBNull.Value));
                    getOdbcCommand.CommandType = System.Data.CommandType.Text;
                    using (OdbcDataReader reader = getOdbcCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            retVal = GetProviderFromReader(reader);
                            // LocalProviderId1 is copied from the argument, since
                            // GetProviderFromReader only fills DisplayId from the RscId column.
                            retVal.LocalProviderId1 = localProviderId1;
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("ProviderDAL.Get: Connection is not open.");
                retVal = null;
            }
            return retVal;
        }

        /// <summary>
        /// The site arguments are not used; returns the count of active provider-type resources, or
        /// -1 if the connection is closed.
        /// </summary>
        public int GetCount(string localSiteId1, string localSiteId2)
        {
            int retVal = -1;
            TraceLog.LogInformation("Provider.GetTotalUserCountBySite Begin");
            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (OdbcCommand getCountCommand = deConnection.CreateCommand())
                {
                    getCountCommand.CommandText = CountStr;
                    getCountCommand.CommandType = System.Data.CommandType.Text;
                    retVal = (Int32)getCountCommand.ExecuteScalar();
                }
            }
            else
            {
                TraceLog.LogError("Provider.GetTotalUserCountBySite: Connection is not open.");
            }
            return retVal;
        }

        /// <summary>
        /// Executes the given command and maps every row; the caller owns and disposes the command.
        /// Returns null instead of a list when the connection is not open.
        /// </summary>
        private List<ProviderListItem> GetListItems(OdbcCommand getProviderListCommand)
        {
            List<ProviderListItem> retVal = new List<ProviderListItem>();
            TraceLog.LogInformation("ProviderDAL.GetListItems Begin");

            if (deConnection.State == System.Data.ConnectionState.Open)
            {
                using (OdbcDataReader reader = getProviderListCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                       
                        retVal.Add(GetProviderListItemFromReader(reader));
                    }
                    reader.Close();
                }
            }
            else
            {
                TraceLog.LogError("ProviderDAL.GetListItems: Connection is not open.");
                retVal = null;
            }
            return retVal;
        }

        /// <summary>
        /// Column 0 (RscId) feeds both LocalProviderId1 and DisplayId. Titles longer than 10
        /// characters are cut to 10.
        /// </summary>
        private ProviderListItem GetProviderListItemFromReader(OdbcDataReader reader)
        {
            ProviderListItem retVal = new ProviderListItem();
          
            if(!reader.IsDBNull(0))
                retVal.LocalProviderId1 = reader.GetString(0).Trim();
            if (!reader.IsDBNull(1))
                retVal.LastName = reader.GetString(1).Trim();
            if (!reader.IsDBNull(2))
                retVal.FirstName = reader.GetString(2).Trim();
            if (!reader.IsDBNull(3))
                retVal.MiddleName = reader.GetString(3).Trim();
            if (!reader.IsDBNull(4))
            {
                retVal.Title = reader.GetString(4).Trim();
                if (retVal.Title.Length > 10)
                   retVal.Title = retVal.Title.Substring(0, 10);
            }
            // A NULL type keeps 255, which is not staff. Types 2 and 6 set Staff to true, and type
            // 1 leaves it false.
            short rscType = 255;
            if (!reader.IsDBNull (5))
                rscType = reader.GetInt16(5);
            if (rscType == 2 || rscType == 6)
                retVal.Staff = true;
            if (!reader.IsDBNull(6))
                retVal.Enabled = reader.GetBoolean(6);
            if (!reader.IsDBNull (0))
                retVal.DisplayId = reader.GetString(0).Trim();
            // The format string is passed to ProviderListItem, which decides how the name fields
            // fill its placeholders.
            retVal.SetFullNameFormat("{2}, {0} {1} - {3}"); 
            return retVal;
        }

        /// <summary>
        /// Reads by ordinal against GetStr.
        /// </summary>
        private Data.Common.Provider GetProviderFromReader(OdbcDataReader reader)
        {
             Data.Common.Provider retVal = new Data.Common.Provider();
            if(!reader.IsDBNull(0))
            {
                retVal.Title = reader.GetString(0).Trim();
                if (retVal.Title.Length > 10)
                    retVal.Title = retVal.Title.Substring(0, 10);
            }
            if(!reader.IsDBNull(1))
                retVal.LastName = reader.GetString(1).Trim();
            if (!reader.IsDBNull(2))
                retVal.FirstName = reader.GetString(2).Trim();
            if (!reader.IsDBNull(3))
                retVal.Suffix = reader.GetString(3).Trim();
            if (!reader.IsDBNull(4))
                retVal.Email = reader.GetString(4).Trim();
            if (!reader.IsDBNull(5))
                retVal.Npi = reader.GetString(5).Trim();
            if (!reader.IsDBNull(6))
                retVal.Dea = reader.GetString(6).Trim();
            if (!reader.IsDBNull(7))
                retVal.StateLicenseNumber = reader.GetString(7).Trim();
            if (!reader.IsDBNull(8))
                retVal.DeaExpireDate = GetMinimizedDate(reader.GetDateTime(8));
            if (!reader.IsDBNull(9))
                retVal.IssuingState = reader.GetString(9).Trim();
            if (!reader.IsDBNull(10))
                retVal.StateLicenseExpireDate = GetMinimizedDate(reader.GetDateTime(10));
            if (!reader.IsDBNull(11))
                retVal.DeaSchedule2 = (bool)reader.GetBoolean(11);
            if (!reader.IsDBNull(12))
                retVal.DeaSchedule3 = (bool)reader.GetBoolean(12);
            if (!reader.IsDBNull(13))
                retVal.DeaSchedule4 = (bool)reader.GetBoolean(13);
            if (!reader.IsDBNull(14))
                retVal.DeaSchedule5 = (bool)reader.GetBoolean(14);
            // Column 15 is p.RscId, so DisplayId holds the resource id.
            if (!reader.IsDBNull(15))
                retVal.DisplayId = reader.GetString(15).Trim();
            // Columns 16 and 17 come from the Rsc row and, whenever they are non-null, replace the
            // Npi and Dea values set from columns 5 and 6 above.
            if (!reader.IsDBNull(16))
                retVal.Npi = reader.GetString(16).Trim();
            if (!reader.IsDBNull(17))
                retVal.Dea = reader.GetString(17).Trim();
            // SpecialtyCd is set to the fixed value "US" for every provider, independent of the
            // row.
            retVal.SpecialtyCd = "US";

            return retVal;
        }
    }
}
