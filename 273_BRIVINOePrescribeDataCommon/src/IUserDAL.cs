using System;
using System.Collections.Generic;

namespace BRIVINO.ePrescribe.Data.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for user data access layer
    /// </summary>
    public interface IUserDAL
    {
        /// <summary>
        /// Save user to database
        /// </summary>
        /// <param name="user">User</param>
        /// <returns>True if successful, else false</returns>
        bool Save(User user);

        /// <summary>
        /// Get user by primary key
        /// </summary>
        /// <param name="localUserId1">Local user ID 1</param>
        /// <param name="localUserId2">Local user ID 2</param>
        /// <returns>Matching user if found, else null</returns>
        User Get(string localUserId1, string localUserId2);
        /// <summary>
        /// Get user by user GUID
        /// </summary>
        /// <param name="userGuid">User GUID</param>
        /// <returns>Matching user if found, else null</returns>
        User Get(Guid userGuid);
        /// <summary>
        /// Get user list associated with a specific site
        /// </summary>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>User list collection</returns>
        List<UserListItem> GetList(string localSiteId1, string localSiteId2);
        /// <summary>
        /// Get total user count by site
        /// </summary>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>Total user count</returns>
        int GetTotalUserCountBySite(string localSiteId1, string localSiteId2);
        /// <summary>
        /// Delete user by using local user ids
        /// </summary>
        /// <param name="localUserId1">Local user ID 1</param>
        /// <param name="localUserId2">Local user ID 2</param>
        /// <returns>True if success, False if failure</returns>
        bool Delete(string localUserId1, string localUserId2);
        /// <summary>
        /// Format string for full users names
        /// </summary>
        string FullNameFormat { get; }
    }
}
