/*
 * Reads prescriber records by running SQL Anywhere stored procedures on the connection inherited
 * from TableDAL. The list and filtered-list calls each build a parameter array and pass it to
 * GetListItems. GetListItems runs the procedure and maps every row through
 * GetProviderListItemFromReader. Get maps only the first row into a full Provider with a different
 * column layout, and GetCount uses the base class's scalar helper. The connection must be open
 * before any call; on a closed connection the list calls return null, Get returns null and
 * GetCount returns minus one.
 */
using System.Collections.Generic;
using System.Data.Common;

using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using iAnywhere.Data.SQLAnywhere;

namespace BRIVINO.ePrescribe.Data.Specialty
{
    /// <summary>
    /// Procedure names are fixed constants, and each public method maps one interface call onto one
    /// of them.
    /// </summary>
    public class ProviderDAL : TableDAL, IProviderDAL
    {
        #region Consts
        private const string GetProviderListProcedureName = "dba.sp_erx_get_provider_list";
        private const string GetProviderListBySiteProcedureName = "dba.sp_erx_get_provider_list_by_site";
        private const string GetFilteredProviderListProcedureName = "dba.sp_erx_get_filtered_provider_list";
        private const string GetProviderProcedureName = "dba.sp_erx_get_provider";
        private const string GetProviderCountProcedureName = "dba.sp_erx_get_provider_count";
        #endregion

        #region Methods
        /// <summary>
        /// No parameters are passed, so GetListItems attaches none. The empty list made first is
        /// replaced by the helper's result, which is null when the connection is closed.
        /// </summary>
        public List<ProviderListItem> GetList()
        {
            List<ProviderListItem> retVal = new List<ProviderListItem>();
            retVal = GetListItems(GetProviderListProcedureName, null);
            return retVal;
        }

        public List<ProviderListItem> GetList(string localSiteId1, string localSiteId2)
        {
            List<ProviderListItem> retVal = new List<ProviderListItem>();
            SAParameter[] parms = new SAParameter[1];
            // The site id is sent as text in a single @location parameter. The filtered and count
            // calls convert it to an integer first.
            parms[0] = new SAParameter("@location", localSiteId1);
            retVal = GetListItems(GetProviderListBySiteProcedureName, parms);
            return retVal;
        }

        public List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter)
        {
            List<ProviderListItem> retVal = new List<ProviderListItem>();
            SAParameter[] parms = new SAParameter[3];
            // Minus one asks the procedure for prescribers at every location. The filters go in the
            // procedure's order, as the site overload adds them.
            parms[0] = new SAParameter("@location_id", -1);  // all locations
            parms[1] = new SAParameter("@id_filter", idFilter);
            parms[2] = new SAParameter("@last_name_filter", nameFilter);
            retVal = GetListItems(GetFilteredProviderListProcedureName, parms);
            return retVal;
        }

        /// <summary>
        /// Same as the other GetFilteredList, except the location comes from the first site id
        /// instead of minus one.
        /// </summary>
        public List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter, string localSiteId1, string localSiteId2)
        {
            List<ProviderListItem> retVal = new List<ProviderListItem>();
            SAParameter[] parms = new SAParameter[3];
            // Convert.ToInt32 throws FormatException for non-numeric text before any database
            // work, while a null id becomes location zero.
            parms[0] = new SAParameter("@location_id", System.Convert.ToInt32(localSiteId1));
            parms[1] = new SAParameter("@id_filter", idFilter);
            parms[2] = new SAParameter("@last_name_filter", nameFilter);
            retVal = GetListItems(GetFilteredProviderListProcedureName, parms);
            return retVal;
        }

        /// <summary>
        /// Fetches one provider by id. No rows leaves the result null, and only the first row is
        /// mapped when several come back.
        /// </summary>
        public Provider Get(string localProviderId1, string localProviderId2)
        {
            Provider retVal = null;

            TraceLog.LogInformation("Provider.Get Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = GetProviderProcedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // The id goes in as a single unnamed parameter typed Numeric with precision 6,
                    // built by hand rather than through CreateParameter.
                    SAParameter parm = command.CreateParameter();
                    parm.SADbType = SADbType.Numeric;
                    parm.Precision = 6;
                    // A non-numeric id throws FormatException here, before the reader opens.
                    parm.Value = System.Convert.ToInt32(localProviderId1);
                    command.Parameters.Add(parm);

                    using (SADataReader dr = command.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            retVal = GetProviderFromReader(dr);
                        }
                        dr.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("Provider.Get: Connection is not open.");
                retVal = null;
            }
            return retVal;
        }
        /// <summary>
        /// Counts providers at one site through ExecuteScalarProcedureInt. Minus one means a closed
        /// connection or no value returned, and a database NULL count comes back as zero.
        /// </summary>
        public int GetCount(string localSiteId1, string localSiteId2)
        {
            SAParameter[] parms = new SAParameter[1];
            parms[0] = new SAParameter("@location_id", System.Convert.ToInt32(localSiteId1));
            int retVal = ExecuteScalarProcedureInt(GetProviderCountProcedureName, parms);
            return retVal;
        }
        #endregion
        
        #region Private Methods
        /// <summary>
        /// Shared runner for the three list procedures. It attaches the parameters only when the
        /// array is not null, then maps each row in reader order. An empty result set gives an
        /// empty list but a closed connection gives null, so callers must check for null.
        /// </summary>
        private List<ProviderListItem> GetListItems(string procedureName, SAParameter[] parameters)
        {
            List<ProviderListItem> retVal = new List<ProviderListItem>();

            TraceLog.LogInformation("ProviderDAL.GetListItems Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = procedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    if(parameters != null)
                    {
                        command.Parameters.AddRange(parameters);
                    }

                    using (SADataReader dr = command.ExecuteReader())
                    {
                        // Each row becomes one item; nothing is filtered or de-duplicated here.
                        while (dr.Read())
                        {
                            retVal.Add(GetProviderListItemFromReader(dr));
                        }
                        dr.Close();
                    }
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
        /// Expects list rows laid out as id, two site-name columns, last name, title, first name
        /// and enabled flag. A null column leaves that property at its default.
        /// </summary>
        private ProviderListItem GetProviderListItemFromReader(SADataReader reader)
        {
            ProviderListItem retVal = new ProviderListItem();

            if(!reader.IsDBNull(0))
            {
                // The integer id is stored as text, so 42 becomes "42".
                retVal.LocalProviderId1 = reader.GetInt32(0).ToString();
            }
            // Column 2 wins for SiteName, and column 1 is used only when column 2 is null. When
            // both are null, SiteName is left unset.
            if (!reader.IsDBNull(2))
            {
                retVal.SiteName = reader.GetString(2);
            }
            else if (!reader.IsDBNull(1))
            {
                retVal.SiteName = reader.GetString(1);
            }
            if (!reader.IsDBNull(3))
            {
                retVal.LastName = reader.GetString(3);
            }
            if (!reader.IsDBNull(4))
            {
                retVal.Title = reader.GetString(4);
            }
            if (!reader.IsDBNull(5))
            {
                retVal.FirstName = reader.GetString(5);
            }
            if (!reader.IsDBNull(6))
            {
                retVal.Enabled = reader.GetBoolean(6);
            }

            // DisplayId copies the id text, so a null id column leaves both unset.
            retVal.DisplayId = retVal.LocalProviderId1;
            return retVal;
        }

        /// <summary>
        /// Maps a single provider row whose layout differs from list rows: id, title, first name,
        /// last name, suffix, specialty flag, email, NPI, DEA number and expiry, state licence
        /// number, issuing state and expiry, then four schedule flags in columns 13 to 16.
        /// </summary>
        private Provider GetProviderFromReader(SADataReader reader)
        {
            Provider retVal = new Provider();

            if (!reader.IsDBNull(0))
            {
                retVal.LocalProviderId1 = reader.GetInt32(0).ToString();
            }
            if (!reader.IsDBNull(1))
            {
                retVal.Title = reader.GetString(1);
            }
            if (!reader.IsDBNull(2))
            {
                retVal.FirstName = reader.GetString(2);
            }
            if (!reader.IsDBNull(3))
            {
                retVal.LastName = reader.GetString(3);
            }
            if (!reader.IsDBNull(4))
            {
                retVal.Suffix = reader.GetString(4);
            }
            // The suffix is cut only when its trimmed length exceeds six. For example, " Jr.MD.PhD
            // " trims to nine characters and becomes "Jr.MD.", while " Jr " is kept as read,
            // spaces included.
            if(!string.IsNullOrWhiteSpace(retVal.Suffix) && (retVal.Suffix.Trim().Length > 6))
            {
                retVal.Suffix = retVal.Suffix.Trim().Substring(0, 6);
            }
            // Starts empty so that a null column falls through to the default code below.
            string specialty = "";
            if (!reader.IsDBNull(5))
            {
                specialty = reader.GetString(5);
            }
            // Only an exact, case-sensitive "S" gives "OMF". Null, empty, "s" or any other text
            // gives "US".
            retVal.SpecialtyCd = (specialty == "S") ? "OMF" : "US";
            if (!reader.IsDBNull(6))
            {
                retVal.Email = reader.GetString(6);
            }
            if (!reader.IsDBNull(7))
            {
                retVal.Npi = reader.GetString(7);
            }
            if (!reader.IsDBNull(8))
            {
                retVal.Dea = reader.GetString(8);
            }
            if (!reader.IsDBNull(9))
            {
                retVal.DeaExpireDate = reader.GetDateTime(9);
            }
            if (!reader.IsDBNull(10))
            {
                retVal.StateLicenseNumber = reader.GetString(10);
            }
            if (!reader.IsDBNull(11))
            {
                retVal.IssuingState = reader.GetString(11);
            }
            if (!reader.IsDBNull(12))
            {
                retVal.StateLicenseExpireDate = reader.GetDateTime(12);
            }
            if (!reader.IsDBNull(13))
            {
                retVal.DeaSchedule2 = reader.GetBoolean(13);
            }
            if (!reader.IsDBNull(14))
            {
                retVal.DeaSchedule3 = reader.GetBoolean(14);
            }
            if (!reader.IsDBNull(15))
            {
                retVal.DeaSchedule4 = reader.GetBoolean(15);
            }
            if (!reader.IsDBNull(16))
            {
                retVal.DeaSchedule5 = reader.GetBoolean(16);
            }

            // As in the list mapping, DisplayId is the id text and stays unset when column 0 is
            // null.
            retVal.DisplayId = retVal.LocalProviderId1;
            return retVal;
        }
        #endregion
    }
}
