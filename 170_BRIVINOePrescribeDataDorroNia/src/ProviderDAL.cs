/*
 * Reads provider data by running stored procedures on the connection held by the base class and
 * mapping each result row by column position into list items or a full provider record. The four
 * list methods only build parameter arrays and choose a procedure name, then hand off to
 * GetListItems, which runs the reader and maps every row through GetProviderListItemFromReader.
 * Get reads a single row through GetProviderFromReader, and GetCount uses the base class's scalar
 * helper. None of these methods opens the connection, so it must already be open; when it is
 * closed, the list and single-record methods log an error and return null, while GetCount returns
 * -1.
 */
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    public class ProviderDAL : TableDAL, IProviderDAL
    {
        /// <summary>
        /// These names must match stored procedures in the target database, and each procedure must
        /// return its columns in the order that the matching reader mapper expects.
        /// </summary>
        private const string GetProviderListProcedureName = "sp_erx_get_provider_list";
        private const string GetProviderListBySiteProcedureName = "sp_erx_get_provider_list_by_site";
        private const string GetFilteredProviderListProcedureName = "sp_erx_get_filtered_provider_list";
        private const string GetProviderProcedureName = "sp_erx_get_provider";
        private const string GetProviderCountProcedureName = "sp_erx_get_provider_count";

        #region Public Methods
        public List<ProviderListItem> GetList()
        {
            List<ProviderListItem> returnList = new List<ProviderListItem>();
            // A null array is passed on purpose: GetListItems skips AddRange when it gets null, so
            // the procedure runs with no arguments.
            return GetListItems(GetProviderListProcedureName, null);
        }

        public List<ProviderListItem> GetList(string localSiteId1, string localSiteId2)
        {
            List<ProviderListItem> returnList = new List<ProviderListItem>();
            SqlParameter[] parameters = new SqlParameter[2];
            // The site ids are passed as strings, so SqlParameter infers a string type here. The
            // filtered overload converts the ids to int first.
            parameters[0] = new SqlParameter("@URSCID", localSiteId1);
            parameters[1] = new SqlParameter("@RSCDB", localSiteId2);

            return GetListItems(GetProviderListBySiteProcedureName, parameters);
        }

        public List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter)
        {
            List<ProviderListItem> returnList = new List<ProviderListItem>();

            SqlParameter[] parameters = new SqlParameter[4];
            // The four-argument filtered overload calls the same procedure, but passes real site
            // ids. Here -1 is put in both site slots, so both overloads send the same four
            // parameters.
            parameters[0] = new SqlParameter("@URSCID", -1);
            parameters[1] = new SqlParameter("@RSCDB", -1);
            parameters[2] = new SqlParameter("@RscID", idFilter);
            parameters[3] = new SqlParameter("@NAME_LAST", nameFilter);

            return GetListItems(GetFilteredProviderListProcedureName, parameters);
        }

        public List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter, string localSiteId1, string localSiteId2)
        {
            List<ProviderListItem> returnList = new List<ProviderListItem>();

            // Convert.ToInt32 runs before any database work. A null id becomes 0, "12" becomes 12,
            // and non-numeric or out-of-range text throws instead of querying.
            int site1 = Convert.ToInt32(localSiteId1);
            int site2 = Convert.ToInt32(localSiteId2);
            SqlParameter[] parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@URSCID", site1);
            parameters[1] = new SqlParameter("@RSCDB", site2);
            parameters[2] = new SqlParameter("@RscID", idFilter);
            parameters[3] = new SqlParameter("@NAME_LAST", nameFilter);

            return GetListItems(GetFilteredProviderListProcedureName, parameters);
        }

        /// <summary>
        /// Returns null both when no row matches and when the connection is closed. The ids are
        /// passed through as strings under the same parameter names that the site lookups use.
        /// </summary>
        public Provider Get(string localProviderId1, string localProviderId2)
        {
            Provider returnProvider = null;

            TraceLog.LogInformation("ProviderDAL.Get Begin");

            if (this.deConnection.State == ConnectionState.Open)
            {
                //
                // Format and execute SQL statement.
                //

                using (SqlCommand command = this.deConnection.CreateCommand())
                {
                    command.CommandText = GetProviderProcedureName;
                    command.CommandType = CommandType.StoredProcedure;
                    SqlParameter[] parameters = new SqlParameter[2];
                    parameters[0] = new SqlParameter("@URSCID", localProviderId1);
                    parameters[1] = new SqlParameter("@RSCDB", localProviderId2);
                    command.Parameters.AddRange(parameters);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Only the first row is read, and any further rows are ignored. If there
                        // is no row, the null initial value is returned.
                        if (reader.Read())
                        {
                            returnProvider = GetProviderFromReader(reader);
                            // GetProviderFromReader never reads the ids, so they are copied from
                            // the arguments onto the result afterwards.
                            returnProvider.LocalProviderId1 = localProviderId1;
                            returnProvider.LocalProviderId2 = localProviderId2;
                        }

                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("ProviderDAL.Get: Connection is not open.");
                returnProvider = null;
            }

            return returnProvider;
        }

        /// <summary>
        /// Returns -1 when the connection is closed or the procedure yields no value. This comes
        /// from ExecuteScalarProcedureInt, so -1 cannot be told apart from a real count of -1.
        /// </summary>
        public int GetCount(string localSiteId1, string localSiteId2)
        {
            int site1 = Convert.ToInt32(localSiteId1);
            int site2 = Convert.ToInt32(localSiteId2);
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@URSCID", site1);
            parameters[1] = new SqlParameter("@RSCDB", site2);
            return this.ExecuteScalarProcedureInt(GetProviderCountProcedureName, parameters);
        }

        #endregion // Public Methods

        #region Private Methods
        /// <summary>
        /// Shared runner for all list queries. It returns an empty list when the procedure yields
        /// no rows and null when the connection is closed, so callers must check for null as well
        /// as for emptiness.
        /// </summary>
        private List<ProviderListItem> GetListItems(string procedureName, SqlParameter[] parameters)
        {
            List<ProviderListItem> returnList = new List<ProviderListItem>();

            TraceLog.LogInformation("ProviderDAL.GetListItems Begin");

            if (this.deConnection.State == ConnectionState.Open)
            {
                //
                // Format and execute SQL statement.
                //

                using (SqlCommand command = this.deConnection.CreateCommand())
                {
                    command.CommandText = procedureName;
                    command.CommandType = CommandType.StoredProcedure;
                    if (parameters != null)
                        command.Parameters.AddRange(parameters);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row is mapped independently. A column of an unexpected type
                            // throws from the typed getter and stops the whole list.
                            returnList.Add(GetProviderListItemFromReader(reader));
                        }

                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("ProviderDAL.GetListItems: Connection is not open.");
                returnList = null;
            }

            return returnList;
        }

        /// <summary>
        /// Expects eleven columns by position: two integer ids, a display id, two name-like columns
        /// for the site, four name parts, a type code and an enabled flag.
        /// </summary>
        private ProviderListItem GetProviderListItemFromReader(SqlDataReader reader)
        {
            ProviderListItem returnProvider = new ProviderListItem();

            if (!reader.IsDBNull(0))
                returnProvider.LocalProviderId1 = reader.GetInt32(0).ToString();
            if (!reader.IsDBNull(1))
                returnProvider.LocalProviderId2 = reader.GetInt32(1).ToString();
            if (!reader.IsDBNull(2))
                returnProvider.DisplayId = reader.GetString(2);
            
            // Column 4 takes precedence over column 3. If column 4 is NULL and column 3 holds
            // "Main", SiteName becomes "Main". If both are NULL, SiteName is never assigned.
            if (!reader.IsDBNull(4))
                returnProvider.SiteName = reader.GetString(4); //SiteName
            else if (!reader.IsDBNull(3))
                returnProvider.SiteName = reader.GetString(3); //OrgName
            
            if (!reader.IsDBNull(5))
                returnProvider.LastName = reader.GetString(5);
            if (!reader.IsDBNull(6))
                returnProvider.FirstName = reader.GetString(6);
            if (!reader.IsDBNull(7))
                returnProvider.MiddleName = reader.GetString(7);
            if (!reader.IsDBNull(8))
                returnProvider.Title = reader.GetString(8);

            // -1 stands in for a NULL type code so that it matches neither 2 nor 6.
            int provType = -1;
            if (!reader.IsDBNull(9))
                provType = reader.GetInt32(9);
            // Only codes 2 and 6 set Staff. For any other code, Staff is left as the new item
            // holds it and is not explicitly set to false.
            if (provType == 2 || provType == 6)
                returnProvider.Staff = true;

            if (!reader.IsDBNull(10))
                returnProvider.Enabled = reader.GetBoolean(10);

            return returnProvider;
        }

        /// <summary>
        /// Expects sixteen columns by position, as the inline comments list. The ids are not among
        /// them; Get fills those in.
        /// </summary>
        private Provider GetProviderFromReader(SqlDataReader reader)
        {
            Provider returnProvider = new Provider();

            // A.TITLE, B.NAME_LAST, B.NAME_FIRST, B.NAME_SUF1
            if (!reader.IsDBNull(0))
                returnProvider.Title = reader.GetString(0);
            if (!reader.IsDBNull(1))
                returnProvider.LastName = reader.GetString(1);
            if (!reader.IsDBNull(2))
                returnProvider.FirstName = reader.GetString(2);
            if (!reader.IsDBNull(3))
                returnProvider.Suffix = reader.GetString(3);
            // B.EMAIL_ADDRESS, A.NPI_NO, A.DEA_NO, A.ST_LC_NO
            if (!reader.IsDBNull(4))
                returnProvider.Email = reader.GetString(4);
            if (!reader.IsDBNull(5))
                returnProvider.Npi = reader.GetString(5);
            if (!reader.IsDBNull(6))
                returnProvider.Dea = reader.GetString(6);
            if (!reader.IsDBNull(7))
                returnProvider.StateLicenseNumber = reader.GetString(7);
            // A.DEA_EXPIR_DT, A.ST_LC_ISS_ST, A.ST_LC_EXPIR_DT
            if (!reader.IsDBNull(8))
                returnProvider.DeaExpireDate = GetMinimizedDate(reader.GetDateTime(8));
            if (!reader.IsDBNull(9))
                returnProvider.IssuingState = reader.GetString(9);
            if (!reader.IsDBNull(10))
                returnProvider.StateLicenseExpireDate = GetMinimizedDate(reader.GetDateTime(10));
            // PROVIDER_CONTRSUBSTANCE_SW, 
            if (!reader.IsDBNull(11))
                returnProvider.DeaSchedule2 = reader.GetInt16(11) == 0 ? false : true ;
            // PROVIDER_CONTRSUBSTANCE_SW, 
            if (!reader.IsDBNull(12))
                returnProvider.DeaSchedule3 = reader.GetInt16(12) == 0 ? false : true;
            // PROVIDER_CONTRSUBSTANCE_SW, 
            if (!reader.IsDBNull(13))
                returnProvider.DeaSchedule4 = reader.GetInt16(13) == 0 ? false : true;
            // PROVIDER_CONTRSUBSTANCE_SW, 
            if (!reader.IsDBNull(14))
                returnProvider.DeaSchedule5 = reader.GetInt16(14) == 0 ? false : true;
            if (!reader.IsDBNull(15))
                returnProvider.DisplayId = reader.GetString(15);
            
            // Set to this constant for every provider, no matter what the row contains.
            returnProvider.SpecialtyCd = "US";

            return returnProvider;
        }
        #endregion // Private Methods
    }
}
