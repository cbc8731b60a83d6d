namespace BRIVINO.ePrescribe.Data.Common
{
    using System.Collections.Generic;
    /// <summary>
    /// Interface for site data access layer
    /// </summary>
    public interface ISiteDAL
    {
        /// <summary>
        /// Save site to database
        /// </summary>
        /// <param name="site">Site</param>
        /// <returns>True if successful, else false</returns>
        bool Save(Site site);
        /// <summary>
        /// Get site by primary key
        /// </summary>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>Matching site if found, else null</returns>
        Site Get(string localSiteId1, string localSiteId2);
        /// <summary>
        /// Get site list
        /// </summary>
        List<SiteListItem> GetList();
        /// <summary>
        /// Get the member count of a site.
        /// </summary>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>Member count (int)</returns>
        int GetMemberCount(string localSiteId1, string localSiteId2);
    }
}
