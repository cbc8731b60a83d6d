/*
 * Reads and writes the site (practice) record, mapping ODBC rows from admin.RSC, admin.ErxScripts
 * and admin.erxProvInfo into Site and SiteListItem entities. Each public method first checks that
 * the inherited deConnection is already open; nothing here opens or closes it. When the connection
 * is closed, Save returns false, Get returns null and GetList returns an empty list, each after
 * logging. Get and GetList run fixed SQL text and pass each row to a private mapper whose column
 * indexes must follow the SELECT order in GetStr or GetListStr. Save and both mappers share one
 * encoding of the enabled flag: a negative number for unset, 0 for false and a positive number for
 * true.
 */
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace BRIVINO.ePrescribe.Data.Pelnero
{
    using BRIVINO.ePrescribe.Common;

    /// <summary>
    /// SiteDAL class - this is where all DB accesses take place, and
    ///  the return values are mapped to the appropriate ePrescribe
    ///  data entities.
    /// </summary>
    internal class SiteDAL : TableDAL, ISiteDAL
    {
        #region Local Classes and Constants

        /// <summary>
        /// The statement has no WHERE clause, so it sets every row of admin.erxscripts and stamps
        /// lastupload with the database clock. The two ? markers are bound by position: enabled
        /// first, licenseguid second.
        /// </summary>
        private const string UpdateWithLastUploadStr = "UPDATE admin.erxscripts SET IsSiteEnabled=?, licenseguid = ?, lastupload = SYSTIMESTAMP ";
        /// <summary>
        /// Column order fixes the indexes GetSiteFromReader reads: 0 RscID through 8 fax, 9
        /// enabled, 10 license guid, 11 last upload, and 12 and 13 the two modification timestamps.
        /// The left join keeps the practice row when erxProvInfo has no match, which leaves fax and
        /// column 13 null.
        /// </summary>
        private const string GetStr = "SELECT p.RscID, p.PracticeName, p.Street1, p.Street2, p.City, p.State, p.Zipcode, p.phone, i.fax, a.IsSiteEnabled, a.licenseguid, a.LastUpload, p.automodifiedtimestamp, i.automodifiedtimestamp  from admin.ErxScripts a, admin.RSC p left join admin.erxProvInfo i on p.RscID = i.ProviderId  where p.rscid = '-PR-'";
        /// <summary>
        /// Five columns in the order GetSiteListItemFromReader reads them, with the enabled flag at
        /// index 4.
        /// </summary>
        private const string GetListStr = "SELECT p.RscID, p.PracticeName, p.City, p.State, a.IsSiteEnabled from admin.rsc p, admin.erxScripts a where p.rscid = '-PR-'";

        #endregion

        #region ISiteDAL implementation

        /// <summary>
        /// Writes the site's enabled flag and license id and returns true only when exactly one row
        /// changed. A closed connection, a failed command or any other row count all yield false,
        /// and the error is logged rather than thrown.
        /// </summary>
        public bool Save(Site site)
        {
            bool retVal = false;
            TraceLog.LogInformation("SiteDAL.Save: Begin");

            try
            {
                if (deConnection.State == ConnectionState.Open)
                {
                    TraceLog.LogInformation("SaveSite: Connection Open");
                    using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                    {
                        int enabled = 0;
                        // Encodes the nullable flag the way the mappers decode it: true becomes 1,
                        // false becomes 0, and an unset value becomes -1.
                        if (site.Enabled.HasValue)
                        {
                            enabled = Convert.ToInt32(site.Enabled);
                        }
                        else
                        {
                            enabled = -1;
                        }
                        databaseCmd.CommandText = UpdateWithLastUploadStr;
                        // ODBC binds ? markers by position, not by name, so these two Add calls
                        // must stay in the same order as the markers in UpdateWithLastUploadStr.
                        databaseCmd.Parameters.Add(new OdbcParameter("enabled", enabled));
                        databaseCmd.Parameters.Add(new OdbcParameter("licenseId", site.LicenseId.ToString()));

                        TraceLog.LogInformation("SaveSite: " + databaseCmd.CommandText);
                        TraceLog.LogInformation("  parameters: " + enabled.ToString() + ", " +
                            site.LicenseId.ToString());

                        int numRows = 0;
                        // A failing ExecuteNonQuery is logged and leaves numRows at 0, so the
                        // method reports false instead of throwing.
                        try
                        {
                            numRows = databaseCmd.ExecuteNonQuery();
                        }
                        catch (Exception nonQueryException)
                        {
                            TraceLog.LogError(nonQueryException);
                        }

                        if (numRows == 1)
                        {
                            TraceLog.LogInformation("SiteDAL.Save: Second Query worked");
                            retVal = true;
                        }
                        else
                        {
                            TraceLog.LogInformation("SiteDAL.Save: Second Query failed");
                        }
                    }
                }
                else
                {
                    TraceLog.LogError("UserDAL.Save: Connection is not open.");
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                // Any other exception ends here, such as one from CreateCommand or a
                // NullReferenceException from a null site, and the method returns the initial
                // false.
                TraceLog.LogInformation("SiteDAL.Save: Exception: " + ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the site mapped from the first row GetStr yields, or null when there is no row
        /// or the connection is closed. Failures from ExecuteReader or the mapper are not caught
        /// here and reach the caller.
        /// </summary>
        public Site Get(string localSiteId1, string localSiteId2)
        {
            Site site = null;

            TraceLog.LogInformation("Site.Get Begin");

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = GetStr;
                    databaseCmd.CommandType = CommandType.Text;

                    using (OdbcDataReader reader = databaseCmd.ExecuteReader())
                    {
                        // Only the first row is mapped; any further rows are ignored.
                        if (reader.Read())
                        {
                            site = GetSiteFromReader(reader);
                            site.PartnerId = new Guid("00000000-0000-0000-0000-000000000000");
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                site = null;
                TraceLog.LogError("Site.Get: Connection is not open.");
            }

            return site;
        }

        /// <summary>
        /// Builds one SiteListItem per row of GetListStr. The list is empty, never null, when the
        /// connection is closed or no row matches.
        /// </summary>
        public List<SiteListItem> GetList()
        {
            List<SiteListItem> siteList = new List<SiteListItem>();

            TraceLog.LogInformation("Site.GetList Begin");

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = GetListStr;
                    databaseCmd.CommandType = CommandType.Text;

                    using (OdbcDataReader reader = databaseCmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            SiteListItem site = GetSiteListItemFromReader(reader);
                            siteList.Add(site);
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("Site.GetList: Connection is not open.");
            }

            return siteList;
        }

        /// <summary>
        /// The count is 1 for any list GetList returns, empty or not; -1 remains only if GetList
        /// returned null.
        /// </summary>
        public int GetMemberCount(string localSiteId1, string localSiteId2)
        {
            int count = -1;
            List<SiteListItem> siteList = GetList();

            if (siteList != null)
            {
                count = 1;
            }

            return count;
        }
        #endregion

        #region Utility methods

        /// <summary>
        /// Maps one GetStr row onto a new Site and leaves a property at its default whenever its
        /// column is null. The time zone and grouping are filled from the local machine and a fixed
        /// value, not from the row.
        /// </summary>
        private Site GetSiteFromReader(OdbcDataReader reader)
        {
            Site site = new Site();

            if (reader.IsDBNull(0) == false)    //Practice Id
            {
                site.SiteShortName = reader.GetString(0).Trim();
            }

            if (reader.IsDBNull(1) == false)    //Practice Name
            {
                site.SiteName = reader.GetString(1).Trim();
            }

            if (reader.IsDBNull(2) == false)    //Street1 Name
            {
                site.Address = reader.GetString(2).Trim();
            }

            if (reader.IsDBNull(3) == false)    //Street2 Name
            {
                site.Address2 = reader.GetString(3).Trim();
            }

            if (reader.IsDBNull(4) == false)    //City Name
            {
                site.City = reader.GetString(4).Trim();
            }

            if (reader.IsDBNull(5) == false)    //State Name
            {
                site.State = reader.GetString(5).Trim();
            }

            if (reader.IsDBNull(6) == false)    //Zip Name
            {
                site.Zip = reader.GetString(6).Trim();
            }

            if (reader.IsDBNull(7) == false)    //Phone Name
            {
                // Every non-digit is dropped, so "(12) 3-45" becomes "12345".
                String phoneNumber = StripPhoneToNumeric(reader.GetString(7)).Trim();

                site.Phone = phoneNumber;
            }

            if (reader.IsDBNull(8) == false)    //Fax Name
            {
                String faxNumber = StripPhoneToNumeric(reader.GetString(8).Trim());

                site.Fax = faxNumber;
            }

            if (reader.IsDBNull(9) == false)    //Enabled
            {
                int enabled = reader.GetInt32(9);

                // Decodes Save's encoding: -1 gives null, 0 gives false, and 1 or 2 give true.
                if (enabled >= 0)
                    site.Enabled = (enabled > 0);
                else
                    site.Enabled = null;
            }

            if (reader.IsDBNull(10) == false)    //LicenseId
            {
                String licenseGuid = reader.GetString(10).Trim();

                // A blank license column maps to Guid.Empty. Any other text must parse as a Guid,
                // or the Guid constructor throws a FormatException that escapes Get.
                if (licenseGuid.Length > 0)
                {
                    site.LicenseId = new Guid(licenseGuid);
                }
                else
                    site.LicenseId = Guid.Empty;
            }

            if (reader.IsDBNull(11) == false)
            {
                // Dates in year 1753 or earlier collapse to DateTime.MinValue through
                // GetMinimizedDate.
                site.LastUpload = GetMinimizedDate(reader.GetDateTime(11));
            }

            if (reader.IsDBNull(12) == false)
            {
                site.LastModified = GetMinimizedDate(reader.GetDateTime(12));
            }

            // LastModified ends as the later of the RSC and erxProvInfo timestamps. A later value
            // in column 13 replaces the one taken from column 12, and an earlier one is ignored.
            if (reader.IsDBNull(13) == false)
            {
                DateTime dateModified = GetMinimizedDate(reader.GetDateTime(13));

                if (dateModified > site.LastModified)
                    site.LastModified = dateModified;
            }


            // Takes the standard name of the server's current time zone, not a value from the
            // database.
            site.TimeZone = TimeZone.CurrentTimeZone.StandardName;
            site.Grouping = SiteGrouping.SingleLocation;

            return site;
        }

        /// <summary>
        /// Maps one GetListStr row without trimming its text, unlike GetSiteFromReader; null
        /// columns leave the defaults of a new SiteListItem.
        /// </summary>
        private SiteListItem GetSiteListItemFromReader(OdbcDataReader reader)
        {
            SiteListItem site = new SiteListItem();

            if (reader.IsDBNull(0) == false)    //Practice Id
            {
                site.SiteShortName = reader.GetString(0);
            }

            if (reader.IsDBNull(1) == false)    //Practice Name
            {
                site.SiteName = reader.GetString(1);
            }

            if (reader.IsDBNull(2) == false)    //City Name
            {
                site.City = reader.GetString(2);
            }

            if (reader.IsDBNull(3) == false)    //State Name
            {
                site.State = reader.GetString(3);
            }

            // Read as Get reads the same column: negative is unset (null), 0 is false, above 0 true.
            if (reader.IsDBNull(4) == false)    //Enabled
            {
                int enabled = reader.GetInt32(4);
                site.Enabled = enabled >= 0 ? enabled > 0 : (bool?)null;
            }
            return site;
        }

        #endregion
    }
}
