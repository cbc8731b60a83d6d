/*
 * Reads and writes the single practice record through ODBC. Get joins practice details with the
 * e-prescribing settings row into a Site, GetList maps practice rows to SiteListItem, and Save
 * writes the enabled flag, license id and last-upload time back to the settings table. Each
 * method, including GetMemberCount through GetList, expects the inherited deConnection to be open
 * already and none opens it. Each query text goes through Encrypt just before it runs, so the text
 * must be final before that call. The site id arguments are ignored, since the code treats the
 * database as holding one site.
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
    /// Data access for the one site the database holds, built on the connection, date, phone and
    /// Encrypt helpers inherited from TableDAL.
    /// </summary>
    internal class SiteDAL : TableDAL, ISiteDAL
    {
        public SiteDAL()
        {
            // do nothing
        }

        #region MSSQL statements
        
        /// <summary>
        /// Save fills this with the enabled int, the license Guid string and a TimeFormat
        /// timestamp. The WHERE clause matches every settings row with a positive id, and Save
        /// counts success only when exactly one row changed.
        /// </summary>
        private const string UpdateWithLastUploadStr = "UPDATE erxAllscriptBase_dat SET Enabled={0}, licenseID = '{1}', lastupload = {2} where ErxAllscriptsid >0";
        /// <summary>
        /// GetSiteFromReader reads the columns by this index order: 0 Key through 8 fax from the
        /// practice table, then 9 Enabled, 10 LastUpload and 11 LicenseId from the settings table.
        /// The two tables are listed without a join condition, and Get reads only the first row
        /// returned.
        /// </summary>
        private const string GetStr = "SELECT p.Key, p.PracTitle, p.Street, p.Street2, p.City, p.State, p.Zip, p.phone, p.fax, a.Enabled, a.LastUpload, a.LicenseId  from rscPrac_dat p,ErxAllScriptBase_dat a";
        /// <summary>
        /// Column order matches the indexes GetSiteListItemFromReader reads: Key, PracTitle, City,
        /// State, Enabled.
        /// </summary>
        private const string GetListStr = "SELECT p.Key, p.PracTitle, p.City, p.State, p.Enabled from rscPrac_dat p";

        #endregion

        /// <summary>
        /// Save the site to the database.
        /// </summary>
        /// <param name="site">The site.</param>
        /// <returns><c>true</c> if successful; <c>false</c> otherwise.</returns>
        public bool Save(Site site)
        {
            bool success = false;
           
            TraceLog.LogInformation("SiteDAL.Save: Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    // Enabled is a nullable flag stored as an int: null becomes -1, true 1 and
                    // false 0. GetSiteFromReader reverses this, so any negative value reads back
                    // as null.
                    int enabled;
                    if (site.Enabled != null) 
                        enabled = Convert.ToInt32(site.Enabled);
                    else
                        enabled = -1;
                    
                    // Values are written into the text rather than bound. LicenseId becomes its
                    // Guid string and LastUpload becomes an ODBC timestamp escape of the form { ts
                    // 'yyyy-MM-dd HH:mm:ss' }.
                    cmd.CommandText = string.Format(UpdateWithLastUploadStr, enabled, site.LicenseId.ToString(), TimeFormat(site.LastUpload));
                    TraceLog.LogInformation("SiteDAL.Save: Query: " + cmd.CommandText);
                    // Encrypt replaces the first four characters of CommandText with a
                    // one-character key followed by those characters XORed with that key. It must
                    // therefore run after the logging above and after the final formatting.
                    Encrypt(cmd);
		            // Exactly one affected row counts as success. Zero rows, or several settings
		            // rows with positive ids, make Save return false.
		            if (cmd.ExecuteNonQuery() == 1)
                    {
                        TraceLog.LogInformation("SiteDAL.Save: Query worked");
                        success = true;
                    }
                    else
                    {
                        TraceLog.LogInformation("SiteDAL.Save: Query failed");
                    }
                }
            }
            else
            {
                TraceLog.LogError("UserDAL.Save: Connection is not open.");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Get the specified site from the database.
        /// </summary>
        /// <param name="localSiteId1">The local site id1.</param>
        /// <param name="localSiteId2">The local site id2.</param>
        /// <returns>The site if found, null otherwise.</returns>
        public Site Get(string localSiteId1, string localSiteId2)
        {
            Site site = null;

            TraceLog.LogInformation("Site.GetList Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    // The id arguments are not part of the query, so whichever row the driver
                    // returns first becomes the site.
                    cmd.CommandText = GetStr;
                    cmd.CommandType = CommandType.Text;
                    Encrypt(cmd);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            site = GetSiteFromReader(reader);
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("User.GetList: Connection is not open.");
                site = null;
            }

            return site;
        }


        /// <summary>
        /// Gets the list.
        /// </summary>
        /// <returns>A list of SiteListItems.</returns>
        public List<SiteListItem> GetList()
        {
            // An empty list means the query returned no rows. Null means the connection was
            // closed, and GetMemberCount relies on that difference.
            List<SiteListItem> list = new List<SiteListItem>();

            TraceLog.LogInformation("Site.GetList Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetListStr;
                    cmd.CommandType = CommandType.Text;
                    Encrypt(cmd);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            list.Add(GetSiteListItemFromReader(reader));
                        }
                        reader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("User.GetList: Connection is not open.");
                list = null;
            }

            return list;
        }

        /// <summary>
        /// Get the number of members for the specified site.
        /// </summary>
        /// <param name="localSiteId1">The local site id1.</param>
        /// <param name="localSiteId2">The local site id2.</param>
        /// <returns>The number of members.</returns>
        public int GetMemberCount(string localSiteId1, string localSiteId2)
        {
            // The count is 1 whenever the connection is open, because GetList then returns a list
            // even when it is empty, and 0 when the connection is closed. A full list query
            // therefore runs just to test the connection.
            int count = 0;
            // Return 1 because we only service one site.
            if (GetList() != null)
                count = 1;
            return count;
        }

        /// <summary>
        /// Get a site from the reader.
        /// </summary>
        /// <param name="reader">The open DataReader.</param>
        /// <returns>The site object.</returns>
        private Site GetSiteFromReader(OdbcDataReader reader)
        {
            // Fields with no column in GetStr get fixed values: empty strings for the secondary id
            // and the parent ids and name, and an all-zero PartnerId.
            Site site = new Site();

            // Each column is copied only when it is not DBNull, so a null column leaves the Site
            // property at its default.
            if (!reader.IsDBNull(0))
                site.SiteShortName = reader.GetString(0).Trim();

            site.LocalSiteId2 = "";
            site.MemberOfSiteId1 = "";
            site.MemberOfSiteId2 = "";
            site.MemberOfSiteName = "";
            site.PartnerId = new Guid("00000000-0000-0000-0000-000000000000");

            if (!reader.IsDBNull(1))
                site.SiteName = reader.GetString(1).Trim();

            if (!reader.IsDBNull(2))
                site.Address = reader.GetString(2).Trim();

            if (!reader.IsDBNull(3))
                site.Address2 = reader.GetString(3).Trim();

            if (!reader.IsDBNull(4))
                site.City = reader.GetString(4).Trim();

            if (!reader.IsDBNull(5))
                site.State = reader.GetString(5).Trim();

            if (!reader.IsDBNull(6))
                site.Zip = reader.GetString(6).Trim();

            if (!reader.IsDBNull(7))
            {
                // Phone and fax keep digits only; for example "(12) 3-4" becomes "1234".
                string TempStr = StripPhoneToNumeric(reader.GetString(7)).Trim();
                site.Phone = TempStr;
            }

            if (!reader.IsDBNull(8))
            {
                string TempStr2 = StripPhoneToNumeric(reader.GetString(8)).Trim();
                site.Fax = TempStr2;
            }

            // This is a tri-state read: -1 gives null, 0 gives false and 5 gives true. A DBNull
            // column leaves Enabled untouched.
            if (!reader.IsDBNull(9))
            {
                int iEnabled = reader.GetInt32(9);
                if (iEnabled < 0)
                {
                    site.Enabled = null;
                }
                else
                {
                    site.Enabled = iEnabled > 0;
                }
            }

            // TimeZone and LastModified come from the local machine and the current UTC clock, not
            // from the database.
            site.TimeZone = TimeZone.CurrentTimeZone.StandardName;

            if (!reader.IsDBNull(10))
            {
                // Dates with a year up to 1753 are replaced by DateTime.MinValue; later dates pass
                // through unchanged.
                DateTime minimizedLastUpload = GetMinimizedDate(reader.GetDateTime(10));
                site.LastUpload = minimizedLastUpload;
            }

            site.LastModified = DateTime.UtcNow;

            if (!reader.IsDBNull(11))
            {
                string guidStr = reader.GetString(11).Trim();
                // A blank string maps to Guid.Empty. Any other text must parse as a Guid, or the
                // constructor throws out of Get.
                if (guidStr.Length > 0)
                {
                    site.LicenseId = new Guid(guidStr);
                }
                else
                {
                    site.LicenseId = Guid.Empty;
                }
            }

            site.Grouping = SiteGrouping.Site;

            return site;
        }

        /// <summary>
        /// Gets a site list item from the reader.
        /// </summary>
        /// <param name="reader">The open DataReader.</param>
        /// <returns>The site list item.</returns>
        private SiteListItem GetSiteListItemFromReader(OdbcDataReader reader)
        {
            // LocalSiteId1 comes from the Key column, and PracTitle fills both the short and the
            // full name.
            SiteListItem item = new SiteListItem();

            if (!reader.IsDBNull(0))
                item.LocalSiteId1 = reader.GetString(0).Trim();

            item.LocalSiteId2 = "";

            if (!reader.IsDBNull(1))
            {
                item.SiteShortName = reader.GetString(1).Trim();
                item.SiteName = reader.GetString(1).Trim();
            }

            item.MemberOf = "";

            if (!reader.IsDBNull(2))
                item.City = reader.GetString(2).Trim();

            if (!reader.IsDBNull(3))
                item.State = reader.GetString(3).Trim();

            if (!reader.IsDBNull(4))
            {
                // Any nonzero value, including -1, counts as enabled here, unlike
                // GetSiteFromReader, where a negative value means null.
                item.Enabled = (reader.GetInt32(4) != 0);
            }

            item.Grouping = SiteGrouping.Site ;

            return item;
        }
    }
}
