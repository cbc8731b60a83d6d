/*
 * Loads, lists, saves and counts site records by running SQL Anywhere stored procedures on the
 * connection inherited from TableDAL. Get and GetList map reader rows through private helpers into
 * Site and SiteListItem objects, whose column layouts differ. Save sends a site's fields back as
 * seven positional parameters, and GetMemberCount goes through the base class's scalar helper.
 * Every call needs dvConnection open first. On a closed connection, Save returns false, Get
 * returns null, GetList returns an empty list and GetMemberCount returns minus one.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using iAnywhere.Data.SQLAnywhere;

namespace BRIVINO.ePrescribe.Data.Specialty
{
    /// <summary>
    /// Each public method runs exactly one of the procedures named below.
    /// </summary>
    public class SiteDAL : TableDAL, ISiteDAL
    {
        #region Consts
        private const string GetSiteListProcedureName = "dba.sp_erx_get_site_list";
        private const string GetSiteProcedureName = "dba.sp_erx_get_site";
        private const string SaveSiteProcedureName = "dba.sp_erx_save_site";
        private const string GetMemberCountProcedureName = "dba.sp_erx_get_member_count";
        #endregion

        #region Methods
        /// <summary>
        /// Succeeds only when ExecuteNonQuery reports exactly one affected row; zero or several
        /// both return false. Driver exceptions are not caught here and reach the caller.
        /// </summary>
        public bool Save(Site site)
        {
            bool retVal = false;

            TraceLog.LogInformation("SiteDAL.Save: Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = SaveSiteProcedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // The seven parameters are unnamed and added in a fixed order: licence id as
                    // text, last upload, enabled, numeric site id, parent site id, grouping and
                    // time zone. Reordering these lines changes which value reaches which
                    // procedure argument.
                    command.Parameters.Add(CreateParameter(command, SADbType.LongVarchar, site.LicenseId.ToString()));
                    command.Parameters.Add(CreateParameter(command, SADbType.DateTime, site.LastUpload));
                    command.Parameters.Add(CreateParameter(command, SADbType.Bit, site.Enabled));
                    // A non-numeric LocalSiteId1 throws FormatException here, before anything is
                    // sent.
                    command.Parameters.Add(CreateParameter(command, SADbType.Integer, Convert.ToInt32(site.LocalSiteId1)));
                    command.Parameters.Add(CreateParameter(command, SADbType.LongVarchar, site.MemberOfSiteId1));
                    // The grouping enum is sent as its underlying integer value.
                    command.Parameters.Add(CreateParameter(command, SADbType.Integer, site.Grouping));
                    command.Parameters.Add(CreateParameter(command, SADbType.LongVarchar, site.TimeZone));
                    int returnVal = command.ExecuteNonQuery();
                    if (returnVal == 1)
                        retVal = true;
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Save: Connection is not open.");
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Returns null when the procedure yields no row, and otherwise maps only the first row.
        /// </summary>
        public Site Get(string localSiteId1, string localSiteId2)
        {
            Site retVal = null;

            TraceLog.LogInformation("Site.Get Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = GetSiteProcedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // The site id travels as a single unnamed Integer parameter. Non-numeric text
                    // throws FormatException before the query runs.
                    command.Parameters.Add(CreateParameter(command, SADbType.Integer, Convert.ToInt32(localSiteId1)));

                    using (SADataReader dr = command.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            retVal = GetSiteFromReader(dr);
                            // PartnerId is not read from the database. It is set to this fixed
                            // GUID only when a row was found.
                            retVal.PartnerId = new Guid("C9196859-FA97-4494-AE59-45D986AE5C5D");
                        }
                        dr.Close();
                    }
                }
            }
            else
            {
                retVal = null;
                TraceLog.LogError("Site.Get: Connection is not open.");
            }

            return retVal;
        }

        /// <summary>
        /// Unlike the provider list, a closed connection gives an empty list here rather than null.
        /// Callers therefore cannot tell it apart from a database with no sites.
        /// </summary>
        public List<SiteListItem> GetList()
        {
            List<SiteListItem> retVal = new List<SiteListItem>();

            TraceLog.LogInformation("Site.GetList Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = GetSiteListProcedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;

                    using (SADataReader dr = command.ExecuteReader())
                    {
                        // Rows are added in the order the procedure returns them.
                        while (dr.Read())
                        {
                            var siteListItem = GetSiteListItemFromReader(dr);
                            retVal.Add(siteListItem);
                        }
                        dr.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("Site.GetList: Connection is not open.");
            }

            return retVal;
        }
        public int GetMemberCount(string localSiteId1, string localSiteId2)
        {
            TraceLog.LogInformation("SiteDAL.GetMemberCount: Begin");
            SAParameter[] parms = new SAParameter[1];
            parms[0] = new SAParameter("@site_id", Convert.ToInt32(localSiteId1));
            int retVal = ExecuteScalarProcedureInt(GetMemberCountProcedureName, parms);
            return retVal;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Reads an eighteen-column row: id, name, two address lines, city, state, zip, phone, fax,
        /// last modified, short name, licence id, last upload, enabled, parent site id, grouping,
        /// parent name and time zone. Null columns leave the matching property at its default.
        /// </summary>
        private Site GetSiteFromReader(SADataReader reader)
        {
            Site retVal = new Site();
            if (!reader.IsDBNull(0))
            {
                // The integer id is kept as text, matching how Save converts it back with
                // Convert.ToInt32.
                retVal.LocalSiteId1 = reader.GetInt32(0).ToString();
            }
            if (!reader.IsDBNull(1))
            {
                retVal.SiteName = reader.GetString(1);
            }
            if (!reader.IsDBNull(2))
            {
                retVal.Address = reader.GetString(2);
            }
            if (!reader.IsDBNull(3))
            {
                retVal.Address2 = reader.GetString(3);
            }
            if (!reader.IsDBNull(4))
            {
                retVal.City = reader.GetString(4);
            }
            if (!reader.IsDBNull(5))
            {
                retVal.State = reader.GetString(5);
            }
            if (!reader.IsDBNull(6))
            {
                retVal.Zip = reader.GetString(6);
            }
            if (!reader.IsDBNull(7))
            {
                retVal.Phone = reader.GetString(7);
            }
            if (!reader.IsDBNull(8))
            {
                retVal.Fax = reader.GetString(8);
            }
            if (!reader.IsDBNull(9))
            {
                retVal.LastModified = reader.GetDateTime(9);
            }
            if (!reader.IsDBNull(10))
            {
                retVal.SiteShortName = reader.GetString(10);
            }
            if (!reader.IsDBNull(11))
            {
                // The licence id is stored as text and parsed here. Text that is not a valid GUID
                // throws FormatException and aborts the whole Get.
                retVal.LicenseId = new Guid(reader.GetString(11));
            }
            if (!reader.IsDBNull(12))
            {
                retVal.LastUpload = reader.GetDateTime(12);
            }
            if (!reader.IsDBNull(13))
            {
                retVal.Enabled = reader.GetBoolean(13);
            }
            if (!reader.IsDBNull(14))
            {
                retVal.MemberOfSiteId1 = reader.GetString(14);
            }
            if (!reader.IsDBNull(15))
            {
                // The cast does not check the value, so an integer with no matching SiteGrouping
                // member is stored as is.
                retVal.Grouping = (SiteGrouping)reader.GetInt32(15);
            }
            if (!reader.IsDBNull(16))
            {
                retVal.MemberOfSiteName = reader.GetString(16);
            }
            if (!reader.IsDBNull(17))
            {
                retVal.TimeZone = reader.GetString(17);
            }
            return retVal;
        }

        /// <summary>
        /// List rows are shorter than full site rows and read the id column as text, not as an
        /// integer.
        /// </summary>
        private SiteListItem GetSiteListItemFromReader(SADataReader reader)
        {
            SiteListItem retVal = new SiteListItem();
            if (!reader.IsDBNull(0))
            {
                retVal.LocalSiteId1 = reader.GetString(0);
            }
            if (!reader.IsDBNull(1))
            {
                retVal.SiteShortName = reader.GetString(1);
            }
            if (!reader.IsDBNull(2))
            {
                retVal.SiteName = reader.GetString(2);
            }
            if (!reader.IsDBNull(3))
            {
                retVal.MemberOf = reader.GetString(3);
            }
            if (!reader.IsDBNull(4))
            {
                retVal.City = reader.GetString(4);
            }
            if (!reader.IsDBNull(5))
            {
                retVal.State = reader.GetString(5);
            }
            if (!reader.IsDBNull(6))
            {
                retVal.Enabled = reader.GetBoolean(6);
            }

            // Grouping is optional in list rows. A seven-column result leaves it at its default,
            // and an eighth column is read as a 16-bit integer, unlike the 32-bit read in
            // GetSiteFromReader.
            if (reader.FieldCount > 7)
            {
                if (!reader.IsDBNull(7))
                {
                    retVal.Grouping = (SiteGrouping)reader.GetInt16(7);
                }
            }
            return retVal;
        }
        #endregion
    }
}
