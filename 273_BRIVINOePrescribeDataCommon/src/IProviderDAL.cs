using System.Collections.Generic;

namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Interface for provider data access layer
    /// </summary>
    public interface IProviderDAL
    {
        /// <summary>
        /// Get provider list
        /// </summary>
        /// <returns>Provider list collection</returns>
        List<ProviderListItem> GetList();
        /// <summary>
        /// Get provider list associated with a specific site
        /// </summary>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>Provider list collection associated with the specified site</returns>
        List<ProviderListItem> GetList(string localSiteId1, string localSiteId2);
        /// <summary>
        /// Get provider list using a partial ID and/or partial name
        /// </summary>
        /// <param name="idFilter">ID filter, if any</param>
        /// <param name="nameFilter">Name filter, if any</param>
        /// <returns>Provider list collection that match the partial criteria</returns>
        List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter);
        /// <summary>
        /// Get provider list using a partial ID and/or partial name - for a specific site
        /// </summary>
        /// <param name="idFilter">ID filter, if any</param>
        /// <param name="nameFilter">Name filter, if any</param>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>Provider list collection that match the partial criteria for the specified site</returns>
        List<ProviderListItem> GetFilteredList(string idFilter, string nameFilter, string localSiteId1, string localSiteId2);
        /// <summary>
        /// Get provider by primary key
        /// </summary>
        /// <param name="localProviderId1">Local provider ID 1</param>
        /// <param name="localProviderId2">Local provider ID 2</param>
        /// <returns>Matching provider if found, else null</returns>
        Provider Get(string localProviderId1, string localProviderId2);
        /// <summary>
        /// Get provider count
        /// </summary>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>Count of providers associated with the specified site</returns>
        int GetCount(string localSiteId1, string localSiteId2);
    }
}
