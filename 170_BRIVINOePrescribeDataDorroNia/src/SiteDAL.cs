/*
 * Reads and writes site records through stored procedures on the base class's connection. Save
 * turns a Site into eight parameters and reports success only when exactly one row is affected.
 * Get maps one row through GetSiteFromReader and then stamps the ids and a fixed partner id onto
 * it. GetList maps every row through GetSiteListItemFromReader, and GetMemberCount goes through
 * the base scalar helper. The connection must already be open. When it is closed, Save returns
 * false, Get returns null and GetList returns an empty list, which differs from the provider
 * lists, which return null.
 */
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    public class SiteDAL : TableDAL, ISiteDAL
    {
        private const string GetSiteListProcedureName = "sp_erx_get_site_list";
        private const string GetSiteProcedureName = "sp_erx_get_site";
        private const string SaveSiteProcedureName = "sp_erx_save_site";
        private const string GetMemberCountProcedureName = "sp_erx_get_member_count";

        #region Public Methods
        /// <summary>
        /// Returns true only when ExecuteNonQuery reports exactly one affected row. A count of 0,
        /// more than 1, or -1 (which a procedure that suppresses row counts would produce) all
        /// yield false.
        /// </summary>
        public bool Save(Site site)
        {
            bool returnVal = false;

            TraceLog.LogInformation("SiteDAL.Save: Begin");

            if (this.deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand command = this.deConnection.CreateCommand())
                {
                    command.CommandText = SaveSiteProcedureName;
                    command.CommandType = CommandType.StoredProcedure;
                    SqlParameter[] parameters = new SqlParameter[8];
                    // Non-numeric ids throw here, before the command runs. A null id becomes 0.
                    parameters[0] = new SqlParameter("@uRscID", Convert.ToInt32(site.LocalSiteId1));
                    parameters[1] = new SqlParameter("@RscDB", Convert.ToInt32(site.LocalSiteId2));
                    // Parent-site ids are sent only for the ePre_Location grouping. Every other
                    // grouping sends NULL for both, whatever MemberOfSiteId1 and MemberOfSiteId2
                    // hold.
                    if (site.Grouping == SiteGrouping.ePre_Location)
                    {
                        parameters[2] = new SqlParameter("@MS_uRscID", Convert.ToInt32(site.MemberOfSiteId1));
                        parameters[3] = new SqlParameter("@MS_RscDB", Convert.ToInt32(site.MemberOfSiteId2));
                    }
                    else
                    {
                        parameters[2] = new SqlParameter("@MS_uRscID", DBNull.Value);
                        parameters[3] = new SqlParameter("@MS_RscDB", DBNull.Value);
                    }
                    // The Guid is sent as its hyphenated string form, which GetSiteFromReader
                    // parses back with new Guid.
                    parameters[4] = new SqlParameter("@LicenseId", site.LicenseId.ToString());
                    // SQL datetime cannot hold dates before SqlDateTime.MinValue (1753-01-01), so
                    // these dates are sent as NULL. A site read back with DateTime.MinValue from
                    // GetMinimizedDate therefore saves NULL again.
                    if (site.LastUpload < SqlDateTime.MinValue.Value)
                        parameters[5] = new SqlParameter("@LastUpload", DBNull.Value);
                    else
                        parameters[5] = new SqlParameter("@LastUpload", site.LastUpload);
                    parameters[6] = new SqlParameter("@Enabled", site.Enabled);
                    // Grouping is passed as the enum value. Both mappers read it back with
                    // GetInt16.
                    parameters[7] = new SqlParameter("@Grouping", site.Grouping);

                    command.Parameters.AddRange(parameters);

                    int result = command.ExecuteNonQuery();
                    if (result == 1)
                    {
                        returnVal = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Save: Connection is not open.");
                returnVal = false;
            }

            return returnVal;
        }

        /// <summary>
        /// Unlike ProviderDAL.Get, the ids are converted to int first, so non-numeric text throws
        /// before the query runs.
        /// </summary>
        public Site Get(string localSiteId1, string localSiteId2)
        {
            Site returnSite = null;

            TraceLog.LogInformation("Site.Get Begin");
            
            if(this.deConnection.State == ConnectionState.Open)
            {
                //
                // Format and execute SQL statement.
                //

                using (SqlCommand command = this.deConnection.CreateCommand())
                {
                    command.CommandText = GetSiteProcedureName;
                    command.CommandType = CommandType.StoredProcedure;
                    SqlParameter[] parameters = new SqlParameter[2];
                    parameters[0] = new SqlParameter("@uRscID", Convert.ToInt32(localSiteId1));
                    parameters[1] = new SqlParameter("@RSCDB", Convert.ToInt32(localSiteId2));
                    command.Parameters.AddRange(parameters);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            returnSite = GetSiteFromReader(reader);
                            returnSite.LocalSiteId1 = localSiteId1;
                            returnSite.LocalSiteId2 = localSiteId2;
                            // Every site returned by this class gets this same fixed partner id,
                            // no matter what the row contains.
                            returnSite.PartnerId = new Guid("944cf5d8-ba55-46d9-99f8-01f8dcc37ffe"); //DorroNia
                        }

                        reader.Close();
                    }
                }
            }
            else
            {
                returnSite = null;
                TraceLog.LogError("Site.Get: Connection is not open.");
            }

            return returnSite;
        }

        /// <summary>
        /// Runs the list procedure with no parameters. It returns an empty list both when there are
        /// no rows and when the connection is closed.
        /// </summary>
        public List<SiteListItem> GetList()
        {
            List<SiteListItem> returnList = new List<SiteListItem>();

            TraceLog.LogInformation("Site.GetList Begin");

            if (this.deConnection.State == ConnectionState.Open)
            {
                //
                // Format and execute SQL statement.
                //

                using (SqlCommand command = this.deConnection.CreateCommand())
                {
                    command.CommandText = GetSiteListProcedureName;
                    command.CommandType = CommandType.StoredProcedure;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            SiteListItem site = GetSiteListItemFromReader(reader);
                            returnList.Add(site);
                        }

                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("Site.GetList: Connection is not open.");
            }

            return returnList;
        }

        /// <summary>
        /// Returns -1 when the connection is closed or the procedure returns no value, through
        /// ExecuteScalarProcedureInt.
        /// </summary>
        public int GetMemberCount(string localSiteId1, string localSiteId2)
        {
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@uRscID", Convert.ToInt32(localSiteId1));
            parameters[1] = new SqlParameter("@RscDB", Convert.ToInt32(localSiteId2));

            return this.ExecuteScalarProcedureInt(GetMemberCountProcedureName, parameters);
        }
        #endregion // Public Methods

        #region Private Methods
        /// <summary>
        /// Expects eighteen columns by position. The ids are not read here; Get sets them from its
        /// arguments.
        /// </summary>
        private Site GetSiteFromReader(SqlDataReader reader)
        {
            Site returnSite = new Site();

            // SITE_NAME, [ADDRESS], ADDRESS2, CITY, [STATE], ZIP, PHONE, FAX, AS_OF_DATE
            if (!reader.IsDBNull(0))
                returnSite.SiteName = reader.GetString(0);
            if (!reader.IsDBNull(1))
                returnSite.Address = reader.GetString(1);
            if (!reader.IsDBNull(2))
                returnSite.Address2 = reader.GetString(2);
            if (!reader.IsDBNull(3))
                returnSite.City = reader.GetString(3);
            if (!reader.IsDBNull(4))
                returnSite.State = reader.GetString(4);
            if (!reader.IsDBNull(5))
                returnSite.Zip = reader.GetString(5);
            if (!reader.IsDBNull(6))
                returnSite.Phone = reader.GetString(6);
            if (!reader.IsDBNull(7))
                returnSite.Fax = reader.GetString(7);
            if (!reader.IsDBNull(8))
                returnSite.LastModified = GetMinimizedDate(reader.GetDateTime(8));

            // LICENSE_ID, LAST_UPLOAD, ENABLED, URSCID2, RSCDB2, SHORT_SITE_NAME, SITE_LONG_NAME
            if (!reader.IsDBNull(9))
                returnSite.LicenseId = new Guid(reader.GetString(9));
            if (!reader.IsDBNull(10))
                returnSite.LastUpload = GetMinimizedDate(reader.GetDateTime(10));
            if (!reader.IsDBNull(11))
                returnSite.Enabled = reader.GetBoolean(11);
            // Only column 12 is checked for NULL. Columns 13 to 15 are read without checks, so
            // when 12 has a value they must also be non-NULL, or the typed getters throw.
            if (!reader.IsDBNull(12))
            {
                returnSite.MemberOfSiteId1 = reader.GetInt32(12).ToString();
                returnSite.MemberOfSiteId2 = reader.GetInt32(13).ToString();
                returnSite.SiteShortName = reader.GetString(14);
                returnSite.MemberOfSiteName = reader.GetString(15);
            }
            if (!reader.IsDBNull(16))
                returnSite.TimeZone = reader.GetString(16);

            // Grouping
            if (!reader.IsDBNull(17))
                returnSite.Grouping = (SiteGrouping)reader.GetInt16(17);


            return returnSite;
        }


        /// <summary>
        /// Expects nine columns by position, with grouping last as a smallint.
        /// </summary>
        private SiteListItem GetSiteListItemFromReader(SqlDataReader reader)
        {
            SiteListItem returnSite = new SiteListItem();

            if (!reader.IsDBNull(0))
                returnSite.LocalSiteId1 = reader.GetInt32(0).ToString();
            if (!reader.IsDBNull(1))
                returnSite.LocalSiteId2 = reader.GetInt32(1).ToString();
            if (!reader.IsDBNull(2))
                returnSite.SiteShortName = reader.GetString(2);
            if (!reader.IsDBNull(3))
                returnSite.SiteName = reader.GetString(3);
            if (!reader.IsDBNull(4))
                returnSite.MemberOf = reader.GetString(4);
            if (!reader.IsDBNull(5))
                returnSite.City = reader.GetString(5);
            if (!reader.IsDBNull(6))
                returnSite.State = reader.GetString(6);
            if (!reader.IsDBNull(7))
                returnSite.Enabled = reader.GetBoolean(7);
            // Grouping is last
            if (!reader.IsDBNull(8))
                returnSite.Grouping = (SiteGrouping)reader.GetInt16(8);

            return returnSite;
        }

        #endregion // Private Methods
    }
}
